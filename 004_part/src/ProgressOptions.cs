/// <summary>
/// Holds a spacing factor of 2 and a progress reporter.
/// </summary>
class ProgressOptions
{
  const double SpacingFactor = 2;
  ProgressReporter progress;
}
