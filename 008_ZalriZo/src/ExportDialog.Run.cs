using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ZalriZo.Properties;

/// <summary>
/// The export run behind OK: the dialog's options are written back to the settings, then the
/// worker writes one file per output (RunExport) while the dialog waits.
/// </summary>
internal partial class ExportDialog
{
	/// <summary>
	/// Exports into outputDirectory (for FilesIntoNewFolders, into a new folder named after the
	/// project file inside it). Returns false when the worker failed or was stopped; files then
	/// holds the outputs already moved into place.
	/// </summary>
	private bool ExportFiles(string outputDirectory, out List<string> files)
	{
		ExportScope scope = m_rbUseTimeRange.Checked ? ExportScope.WholeLog
			: m_rbUseNumbering.Checked ? ExportScope.PerTimeRange : ExportScope.PerScnFile;

		Settings2 session = AppState2.Session;
		session.EncExtension = m_cbEncExtension.Value;
		session.AreaType = m_cbAreaType.Value;
		session.TimeFormat = m_cbTimeFormatz.Value;
		session.AreaTypeIndex = m_cbAreaTypez.SelectedIndex;
		session.CreateList = m_rbCreateList.Checked;
		session.NotCreateList = m_rbNotCreateList.Checked;
		// The list modes and the alternate logo force per-file naming, so they keep the saved scope.
		if (m_rbUseNumbering.Enabled && m_rbUseNumbering.Visible)
		{
			session.Scope = scope;
		}
		AppState2.Locale.Export.ExportHeightOffset = m_txtDefaFileName.Value;
		AppState2.RaiseNotified(this, AppEvent.ExportSettingsChanged, null);

		if (m_mode == ExportMode.FilesIntoNewFolders)
		{
			outputDirectory = Path.Combine(outputDirectory,
				Path.GetFileNameWithoutExtension(AppState2.Locale.ProjectFile));
		}
		Directory.CreateDirectory(outputDirectory);

		DisplaySettings display = AppState2.Locale.Display;
		ExportJob job = new ExportJob();
		job.OutputDirectory = outputDirectory;
		job.OutputSuffix = ".las";
		job.Scope = scope;
		// The filters: the field of view band (NaN: off), the reflectivity range (scale to interval,
		// the whole range when off), the least GNSS quality in percent (0: off), and whether the
		// view's echo and mirror choices apply. Outside the per-range scope every time counts.
		job.Options = new LayoutHelpers(scope != ExportScope.PerTimeRange, AppState2.Locale.Segments,
			m_mode, scope,
			m_cbAutoRefreshz.Checked ? m_cbAreaType.Value : double.MinValue,
			AppState2.Locale.Project.LogStartTime, display, null,
			m_rbScnFile.Checked ? m_cbEncExtension.Value : double.NaN, null,
			m_rbUseCache.Checked ? byte.Parse(m_cbAreaTypez.Text) : (byte)0,
			m_cbAutoRefreshz.Checked ? m_cbTimeFormatz.Value : double.MaxValue,
			m_rbCreateList.Checked, m_rbNotCreateList.Checked,
			AppState2.Locale.Header.Title);

		// The dialog waits for the worker's own end rather than its completed event, so it does not
		// depend on the event reaching this thread.
		bool result = false;
		Exception error = null;
		using (ManualResetEvent finished = new ManualResetEvent(false))
		{
			StepWorker worker = new StepWorker();
			worker.DoWork += (sender, e) =>
			{
				try
				{
					RunExport(sender, e);
					result = (bool)e.Result;
				}
				catch (Exception ex)
				{
					error = ex;
				}
				finally
				{
					finished.Set();
				}
			};
			worker.ProgressChanged += (sender, e) => Text = e.UserState as string;

			UseWaitCursor = true;
			Enabled = false;
			worker.RunWorkerAsync(job);
			while (!finished.WaitOne(10))
			{
				Application.DoEvents();
			}
			Enabled = true;
			UseWaitCursor = false;
		}
		if (error != null)
		{
			MessageHelper.ShowError(new[] { Resources.ghh, error.Message });
		}

		files = job.Files;
		return result;
	}
}
