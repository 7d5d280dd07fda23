internal partial class StepRunner
{
    private const int BatchSize = 500;

    internal RangeTracker FirstMatrix
    {
        get { return firstMatrix; }
        private set { firstMatrix = value; }
    }

    internal RangeTracker SecondMatrix
    {
        get { return secondMatrix; }
        private set { secondMatrix = value; }
    }

    internal StepRunner(StepWorker worker)
    {
        this.worker = worker;
    }

    /// <summary>
    /// Hands all processing of inputPath into outputPath to TrajectoryCloud.ProcessFile. Progress
    /// is set to 100 only on success. A false result is returned, so DoWork stops and deletes its
    /// outputs.
    /// </summary>
    internal bool Run(string inputPath, string outputPath)
    {
        if (!TrajectoryCloud.ProcessFile(inputPath, outputPath, worker))
        {
            return false;
        }
        worker.SetProgress(100.0);
        return true;
    }
}
