/*
 * Runs an export on a background StepWorker and relays its progress and success to subscribers.
 * Start stores the output folder and launches the worker. The worker's DoWork handler, DoExport,
 * converts a source file in that folder through a scratch directory, checks the result and moves
 * it and a companion file to their final names. Success travels through e.Result, and
 * OnWorkerCompleted forwards completion only for a successful run. outputFolder is written by
 * Start and read on the worker, so it must be set before RunWorkerAsync.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using TelneTo.Document;

partial class ExportWorker : IDisposable
{
	private string outputFolder;
	private EventHandler<ProgressChangedEventArgs> progressChanged;
	private EventHandler<RunWorkerCompletedEventArgs> completed;

	internal event EventHandler<ProgressChangedEventArgs> ProgressChanged
	{
		add
		{
			// Lock-free subscribe: the combined delegate is stored only if the field still holds
			// the value it was built from; otherwise the loop retries with the newer value.
			EventHandler<ProgressChangedEventArgs> eventHandler = progressChanged;
			EventHandler<ProgressChangedEventArgs> eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				eventHandler = Interlocked.CompareExchange<EventHandler<ProgressChangedEventArgs>>(ref progressChanged, (EventHandler<ProgressChangedEventArgs>)Delegate.Combine(eventHandler2, value), eventHandler);
			}
			while (eventHandler != eventHandler2);
		}
		remove
		{
			EventHandler<ProgressChangedEventArgs> eventHandler = progressChanged;
			EventHandler<ProgressChangedEventArgs> eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				eventHandler = Interlocked.CompareExchange<EventHandler<ProgressChangedEventArgs>>(ref progressChanged, (EventHandler<ProgressChangedEventArgs>)Delegate.Remove(eventHandler2, value), eventHandler);
			}
			while (eventHandler != eventHandler2);
		}
	}

	internal event EventHandler<RunWorkerCompletedEventArgs> Completed
	{
		// Same compare-and-swap loop as ProgressChanged, for the completion delegate.
		add
		{
			EventHandler<RunWorkerCompletedEventArgs> eventHandler = completed;
			EventHandler<RunWorkerCompletedEventArgs> eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				eventHandler = Interlocked.CompareExchange<EventHandler<RunWorkerCompletedEventArgs>>(ref completed, (EventHandler<RunWorkerCompletedEventArgs>)Delegate.Combine(eventHandler2, value), eventHandler);
			}
			while (eventHandler != eventHandler2);
		}
		remove
		{
			EventHandler<RunWorkerCompletedEventArgs> eventHandler = completed;
			EventHandler<RunWorkerCompletedEventArgs> eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				eventHandler = Interlocked.CompareExchange<EventHandler<RunWorkerCompletedEventArgs>>(ref completed, (EventHandler<RunWorkerCompletedEventArgs>)Delegate.Remove(eventHandler2, value), eventHandler);
			}
			while (eventHandler != eventHandler2);
		}
	}

	internal bool IsBusy
	{
		get
		{
			return worker.IsBusy;
		}
	}

	/// <summary>
	/// Progress and cancellation are enabled on the worker, and its three events are routed to
	/// DoExport and the two relay handlers.
	/// </summary>
	internal ExportWorker()
	{
		worker = new StepWorker();
		worker.WorkerReportsProgress = true;
		worker.WorkerSupportsCancellation = true;
		worker.DoWork += new DoWorkEventHandler(this.DoExport);
		worker.ProgressChanged += new ProgressChangedEventHandler(this.OnWorkerProgressChanged);
		worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnWorkerCompleted);
	}

	private void OnWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		// Copying the handler to a local keeps a concurrent unsubscribe from nulling it between
		// the check and the call.
		EventHandler<ProgressChangedEventArgs> eventHandler = progressChanged;
		if (eventHandler != null)
		{
			eventHandler(sender, e);
		}
	}

	/// <summary>
	/// Completed is raised only when the export reports success; on failure subscribers hear
	/// nothing. e.Result is read only when DoExport neither threw nor was cancelled.
	/// </summary>
	private void OnWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		if (e.Error == null && !e.Cancelled && (bool)e.Result)
		{
			EventHandler<RunWorkerCompletedEventArgs> eventHandler = completed;
			if (eventHandler != null)
			{
				eventHandler(sender, e);
			}
		}
	}

	public void Dispose()
	{
		worker.Dispose();
	}

	internal void Start(string folder)
	{
		outputFolder = folder;
		worker.RunWorkerAsync();
	}

	private void DoExport(object sender, DoWorkEventArgs e)
	{
		// The scratch folder is deleted and recreated so leftovers from an earlier run never reach
		// RunExport.
		string tempFolder = Path.Combine(outputFolder, ResourceStrings.GetString(49415));
		if (Directory.Exists(tempFolder))
		{
			Directory.Delete(tempFolder, true);
		}
		Directory.CreateDirectory(tempFolder);
		string sourceFile = Path.Combine(outputFolder, ResourceStrings.GetString(37231));
		string convertedFile = Path.Combine(outputFolder, ResourceStrings.GetString(49435));
		try
		{
			// A false return or an output failing IsValidOutput ends the run with Result false and
			// leaves the source file in place; an invalid converted file is removed.
			if (!TrajectoryCloud.RunExport(sourceFile, convertedFile, tempFolder, worker))
			{
				e.Result = false;
				return;
			}
			if (!IsValidOutput(convertedFile))
			{
				File.Delete(convertedFile);
				e.Result = false;
				return;
			}
			string targetFile = Path.Combine(outputFolder, ResourceStrings.GetString(49391));
			// File.Move fails when the destination exists, so targets are deleted first;
			// File.Delete does not throw for a missing file, which lets a first export pass.
			File.Delete(sourceFile);
			File.Delete(targetFile);
			File.Move(convertedFile, targetFile);
			string companionFile = Path.Combine(outputFolder, ResourceStrings.GetString(49379));
			File.Delete(companionFile);
			File.Move(Path.Combine(outputFolder, ResourceStrings.GetString(49398)), companionFile);
			e.Result = true;
		}
		finally
		{
			// The scratch folder is removed whether the export succeeded, failed or threw.
			Directory.Delete(tempFolder, true);
		}
	}
}
