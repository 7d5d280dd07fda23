/// <summary>
/// Plain value structs for a pose made of position plus pitch, yaw and roll, a twelve-cell matrix,
/// and the records built from them.
/// </summary>
internal struct Pose
{
	internal double X;
	internal double Y;
	internal double Z;
	internal double Pitch;
	internal double Yaw;
	internal double Roll;
}

/// <summary>
/// The twelve cells are separate fields rather than an array, so the struct copies fully by value.
/// </summary>
internal struct Matrix3x4
{
	internal double Cell0;
	internal double Cell1;
	internal double Cell2;
	internal double Cell3;
	internal double Cell4;
	internal double Cell5;
	internal double Cell6;
	internal double Cell7;
	internal double Cell8;
	internal double Cell9;
	internal double Cell10;
	internal double Cell11;
}

internal struct Node
{
	internal double Depth;
	internal Pose Placement;
}

/// <summary>
/// Holds one Pose and two separate matrices, and all of them are copied whole when a Scene is
/// assigned.
/// </summary>
internal struct Scene
{
	internal double Depth;
	internal double Elevation;
	internal double Height;
	internal double Mass;
	internal double Norm;
	internal Pose Origin;
	internal Matrix3x4 Top;
	internal Matrix3x4 Bottom;
}
