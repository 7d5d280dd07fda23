/// <summary>
/// Fourteen mutable static int fields, Level0 to Level13, each holding its own index number.
/// </summary>
internal static class Levels
{
	internal static int Level0 = 0;
	internal static int Level1 = 1;
	internal static int Level2 = 2;
	internal static int Level3 = 3;
	internal static int Level4 = 4;
	internal static int Level5 = 5;
	internal static int Level6 = 6;
	internal static int Level7 = 7;
	internal static int Level8 = 8;
	internal static int Level9 = 9;
	internal static int Level10 = 10;
	internal static int Level11 = 11;
	internal static int Level12 = 12;
	internal static int Level13 = 13;
}
