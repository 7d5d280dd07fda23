using System.ComponentModel;

/// <summary>
/// The background worker of the import and export steps: each step reports its label (SetStep)
/// and then its percentage (SetProgress) as progress, the label riding along as the user state.
/// </summary>
internal class StepWorker : BackgroundWorker
{
    private string step;

    internal StepWorker()
    {
        WorkerReportsProgress = true;
        WorkerSupportsCancellation = true;
    }

    internal void SetStep(string label)
    {
        step = label;
        ReportProgress(0, step);
    }

    internal void SetProgress(double percent)
    {
        ReportProgress((int)percent, step);
    }
}
