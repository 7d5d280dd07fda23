/// <summary>
/// The background conversion's worker and its output check.
/// </summary>
partial class ExportWorker
{
	private readonly StepWorker worker;

	/// <summary>
	/// Asks the running conversion to stop; DoExport then ends without a result.
	/// </summary>
	internal void Cancel()
	{
		worker.CancelAsync();
	}

	/// <summary>
	/// The converted file counts only when it opens as a cloud holding at least one point.
	/// </summary>
	private static bool IsValidOutput(string path)
	{
		using (PointCloudReader reader = new PointCloudReader())
		{
			return System.IO.File.Exists(path) && reader.Open(path) && reader.PointCount > 0;
		}
	}
}
