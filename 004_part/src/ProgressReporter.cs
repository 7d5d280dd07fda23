/*
 * Reports conversion stages to an optional sink: each Begin method sets the stage and status text,
 * resets progress to 0 and records the start tick count, and does nothing when there is no sink.
 */
using MsfPointCloud.Properties;
using System;
using System.IO;

partial class ProgressReporter
{
  long startTicks;
  ProgressStage stage;
  internal void BeginRead(String path, Int32 part, Int32 parts)
  {
    if (sink is null) {
      return;
    }
    string text = Resources.ReadMessage + Path.GetFileName(path) + Resources.Notation;
    // Part numbers are shown from 1, so part 0 of 3 reads as 1 of 3, and a single part adds
    // nothing.
    if (parts > 1) {
      text += String.Format(Resources.SubPartsCount, part + 1, parts);
    }
    stage = ProgressStage.Reading;
    sink.SetStatus((int)stage, text);
    sink.SetProgress(0);
    startTicks = Environment.TickCount;
  }

  internal void BeginPass(Int32 pass, Int64 count)
  {
    if (sink is null) {
      return;
    }
    stage = pass == 0 ? ProgressStage.FirstPass : ProgressStage.SecondPass;
    sink.SetStatus((int)stage, Resources.RecordsFmt + count);
    sink.SetProgress(0);
    startTicks = Environment.TickCount;
  }

  internal void BeginWrite(Int64 count)
  {
    if (sink is null) {
      return;
    }
    stage = ProgressStage.Writing;
    sink.SetStatus((int)stage, Resources.RecordsFmt + count);
    sink.SetProgress(0);
    startTicks = Environment.TickCount;
  }

  internal void Finish()
  {
    sink?.SetProgress(100);
  }
}
