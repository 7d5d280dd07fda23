/// <summary>
/// Holds a private ascending table of thirteen scale values from 0.1 to 2000.
/// </summary>
public static class ScaleSteps
{
    private static readonly double[] Steps = new double[] { 0.1, 0.2, 0.5, 1.0, 2.0, 5.0, 10.0, 20.0, 50.0, 100.0, 500.0, 1000.0, 2000.0 };
}
