using System;

/// <summary>Receives the stage texts and percentages of a conversion, and can ask it to stop.</summary>
internal interface IProgressSink
{
  void SetStatus(int stage, string text);

  void SetProgress(int percent);

  bool IsCancelled { get; }
}

partial class ProgressReporter
{
  private readonly IProgressSink sink;
  private int lastPercent = -1;

  internal ProgressReporter(IProgressSink sink)
  {
    this.sink = sink;
  }

  /// <summary>
  /// Passes the percentage on when it changes; false when the sink asks to stop.
  /// </summary>
  internal bool Update(long done, long total)
  {
    if (sink is null)
      return true;
    int percent = total > 0 ? (int) Math.Min(100, done * 100 / total) : 100;
    if (percent != lastPercent)
    {
      lastPercent = percent;
      sink.SetProgress(percent);
    }
    return !sink.IsCancelled;
  }
}
