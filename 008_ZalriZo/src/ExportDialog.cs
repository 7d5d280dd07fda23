/*
 * Shows an export dialog, fills its controls from the saved session settings and the opening mode,
 * and on OK runs one of three export paths chosen by that mode. Folder exports write straight into
 * a chosen folder. List exports first build a temporary file beside the chosen target, plus a
 * companion folder whose path adds the Resources.gga suffix. Only after the list is written does
 * ReplaceOutput move them over the old target, and DeleteTempOutput removes the temporaries when a
 * step fails. RunExport is a DoWork-style worker that exports one file per SCN file, per enabled
 * time segment or for the whole log, and records each kept file in its ExportJob.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1Input;
using C1.Win.C1Themes;
using ZalriZo.Properties;
using ChunkBounds = NumberBox;

/// <summary>
/// SCN 파일 및 데이터베이스 내보내기 폼입니다.
/// </summary>
/// <remarks>
/// <para>
/// ・ 새로운 폴더 하나에 파일을 내보냅니다.<br/>
/// ・ 새로운 폴더{와 파일}을 해당 폴더에 내보냅니다.<br/>
/// ・ 각 SCN 파일의 경로를 각각 다른 파일에 기록하거나 하나의 파일에 모두 기록합니다.
/// </para>
/// </remarks>
internal partial class ExportDialog : ActivationAwareForm
{
	#region 생성자
	/// <summary>
	/// SCN 파일 내보내기에 사용하는 <see cref="ExportDialog"/> 폼 인스턴스를 생성합니다.
	/// </summary>
	/// <param name="modeParam">초기 모드</param>
	internal ExportDialog(ExportMode modeParam)
	{
		// The mode is stored because OnOkClick may rewrite it and dispatches on it, and
		// CreateTempOutput reads it to pick the list header.
		m_mode = modeParam;

		InitializeComponent();

		// Each binding enables the filter's boxes while the paired check button is checked.
		m_cbEncExtension.DataBindings.Add("Enabled", m_rbScnFile, "Checked");
		m_cbDefaExtension.DataBindings.Add("Enabled", m_rbDbFile, "Checked");
		m_cbTimeFormat.DataBindings.Add("Enabled", m_rbDbFile, "Checked");
		m_cbAreaType.DataBindings.Add("Enabled", m_cbAutoRefreshz, "Checked");
		m_cbTimeFormatz.DataBindings.Add("Enabled", m_cbAutoRefreshz, "Checked");
		m_cbAreaTypez.DataBindings.Add("Enabled", m_rbUseCache, "Checked");

		//콘트롤 값 초기화
		m_cbEncExtension.Value = AppState2.Session.EncExtension;
		m_cbAreaType.Value = AppState2.Session.AreaType;
		m_cbTimeFormatz.Value = AppState2.Session.TimeFormat;
		m_txtDefaFileName.Value = AppState2.Locale.Export.ExportHeightOffset;

		// The index selects one of the five items added in InitializeComponent, so index 1 selects
		// "90".
		m_cbAreaTypez.SelectedIndex = AppState2.Session.AreaTypeIndex;

		m_rbCreateList.Checked = AppState2.Session.CreateList;
		m_rbNotCreateList.Checked = AppState2.Session.NotCreateList;

		//Mode별 초기화
		if (modeParam == ExportMode.FilesIntoOneFolder)
		{
			m_rbUseIns.Checked = true;
		}
		else if (modeParam == ExportMode.FilesIntoNewFolders)
		{
			m_rbUseZip.Checked = true;
		}
		else
		{
			// Only the two folder modes choose between m_rbUseIns and m_rbUseZip, so that row is
			// disabled for every other mode.
			m_lbOutputScnEnc.Enabled = false;
			m_pnlOutputScnEnc.Enabled = false;
		}

		//조건초기화
		if (modeParam == ExportMode.FileNamesInText || modeParam == ExportMode.FilePathsInText)
		{
			// Text-list modes lock naming to m_rbUseSequentialNumber and return before the saved
			// scope can override it.
			m_lbOutputScnList.Enabled = false;
			m_rbUseSequentialNumber.Enabled = false;
			m_rbUseTimeRange.Enabled = false;
			m_rbUseNumbering.Enabled = false;
			m_rbUseSequentialNumber.Checked = true;
			return;
		}

		// With UseAltLogo set, the m_rbUseNumbering option is hidden and per-file naming is
		// forced, again skipping the saved scope.
		if (AppState2.UseAltLogo)
		{
			m_rbUseNumbering.Visible = false;
			m_rbUseSequentialNumber.Checked = true;
			return;
		}

		ExportScope cbName = AppState2.Session.Scope;

		// Each of the three ExportScope values checks its matching option button.
		m_rbUseSequentialNumber.Checked = cbName == ExportScope.PerScnFile;
		m_rbUseTimeRange.Checked = cbName == ExportScope.WholeLog;
		m_rbUseNumbering.Checked = cbName == ExportScope.PerTimeRange;
	}
	#endregion

	#region 이벤트 처리 핸들러
	private void OnOkClick(object sender, EventArgs e) 
	{
		//마지막 내보내기 폴더를 초기 폴더, 
		//없다면 입력 Ins 파일의 폴더를 초기 폴더로 하여 폴더 선택 대화 상자를 표시한다.
		if (!string.IsNullOrEmpty(AppState2.Locale.Export.LastExportPath)
			&& Directory.Exists(AppState2.Locale.Export.LastExportPath))
		{
			m_dlgFolder.SelectedPath = AppState2.Locale.Export.LastExportPath;
		}
		else
		{
			m_dlgFolder.SelectedPath = Path.GetDirectoryName(
				AppState2.Locale.Project.InsFilePath);
		}

		// The two folder modes are interchangeable here: m_rbUseIns decides which one runs,
		// whatever mode opened the dialog.
		if (m_mode == ExportMode.FilesIntoOneFolder || m_mode == ExportMode.FilesIntoNewFolders)
		{
			m_mode = m_rbUseIns.Checked ? 
				ExportMode.FilesIntoOneFolder : ExportMode.FilesIntoNewFolders;
		}

		// FilePathsInText and any other unlisted mode fall to the default branch.
		switch (m_mode)
		{
			case ExportMode.FilesIntoOneFolder:
			case ExportMode.FilesIntoNewFolders:
			case ExportMode.FilesIntoSelectedFolder:
				ExportToFolder();
				break;

			case ExportMode.FileNamesInText:
				ExportFileNameList();
				break;

			default:
				ExportFilePathList();
				break;
		} 
	}
	/// <summary>
	/// Cancelling the folder dialog returns without closing, so the user stays on the form.
	/// </summary>
	private void ExportToFolder()
	{
		if (m_dlgFolder.ShowDialog(this) != DialogResult.OK)
		{
			return;
		}

		// The chosen folder is saved before exporting, so the next OnOkClick starts there even if
		// this export fails.
		AppState2.Locale.Export.LastExportPath = m_dlgFolder.SelectedPath;

		AppState2.RaiseNotified(this, AppEvent.ExportPathChanged, null);

		List<string> folderPaths;

		// The form closes whether or not the export succeeded; only success shows the
		// Resources.gjk message.
		if (ExportFiles(m_dlgFolder.SelectedPath, out folderPaths))
		{
			MessageHelper.ShowInfo(new[] { Resources.gjk });
		}

		Close();
	}
	private void ExportFileNameList()
	{
		m_dlgSave.Filter = Resources.ghq;
		if (m_dlgSave.ShowDialog(this) != DialogResult.OK)
		{
			return;
		}

		string zipFolderPath;
		if (!CreateTempOutput(m_dlgSave.FileName, out zipFolderPath))
		{
			return;
		}

		List<string> insFilePaths;
		// Exported files go into the companion folder of the temporary file, so a failure needs
		// only DeleteTempOutput and leaves any existing target untouched.
		if (!ExportFiles(zipFolderPath + Resources.gga, out insFilePaths))
		{
			DeleteTempOutput(zipFolderPath);
			return;
		}

		StringBuilder folderNameCache = new StringBuilder();
		foreach (string insFilePath in insFilePaths)
		{
			// Only bare file names are listed here, unlike ExportFilePathList, which writes full
			// paths.
			folderNameCache.AppendLine(Path.GetFileName(insFilePath));
		}

		File.WriteAllText(zipFolderPath + Resources.ggb,
			folderNameCache.ToString());

		// The previous target is replaced only after the list file is complete.
		if (!ReplaceOutput(m_dlgSave.FileName, zipFolderPath))
		{
			DeleteTempOutput(zipFolderPath);
			return;
		}

		// On Yes, Process.Start opens the saved file with its associated program.
		if (MessageHelper.AskYesNo(
			new[] { Resources.gjk, Resources.gjr }))
		{
			Process.Start(m_dlgSave.FileName);
		}

		Close();
	}
	/// <summary>
	/// Files are exported before the list target is asked for, so cancelling the save dialog
	/// returns with the exported files already written.
	/// </summary>
	private void ExportFilePathList()
	{
		if (m_dlgFolder.ShowDialog(this) != DialogResult.OK)
		{
			return;
		}

		List<string> insFilePaths;
		if (!ExportFiles(m_dlgFolder.SelectedPath, out insFilePaths))
		{
			return;
		}

		m_dlgSave.Filter = Resources.gph;
		if (m_dlgSave.ShowDialog(this) != DialogResult.OK)
		{
			return;
		}

		string zipFolderPath;
		if (!CreateTempOutput(m_dlgSave.FileName, out zipFolderPath))
		{
			return;
		}

		StringBuilder folderNameCache = new StringBuilder();
		foreach (string insFilePath in insFilePaths)
		{
			folderNameCache.AppendLine(insFilePath);
		}

		File.WriteAllText(zipFolderPath + Resources.ggb,
			folderNameCache.ToString());

		if (!ReplaceOutput(m_dlgSave.FileName, zipFolderPath))
		{
			DeleteTempOutput(zipFolderPath);
			return;
		}

		if (MessageHelper.AskYesNo(
			new[] { Resources.gjk, Resources.gjs }))
		{
			Process.Start(m_dlgSave.FileName);
		}

		Close();
	}
	#endregion

	/// <summary>
	/// e.Result starts false and becomes true only after every iteration finishes; a failed Export
	/// returns early and leaves it false.
	/// </summary>
	private static void RunExport(object sender, DoWorkEventArgs e)
	{
		e.Result = false;

		StepWorker progress = sender as StepWorker;
		ExportJob job = e.Argument as ExportJob;

		string templatePath = Path.Combine(AppState2.Locale.DataDirectory,
			ResourceStrings.Get(39021));

		// Sets the loop count: three SCN paths give three outputs, WholeLog gives one, and
		// PerTimeRange gives one per segment, with disabled segments skipped below.
		int num;
		switch (job.Scope)
		{
			case ExportScope.PerScnFile:
				num = AppState2.Locale.Project.ScnFilePaths.Length;
				break;

			case ExportScope.WholeLog:
				num = 1;
				break;

			case ExportScope.PerTimeRange:
				num = AppState2.Locale.Segments.Count;
				break;

			default:
				throw new ArgumentOutOfRangeException(ResourceStrings.Get(39007));
		}

		for (int num1 = 0; num1 < num; num1++)
		{
			string str;
			switch (job.Scope)
			{
				case ExportScope.PerScnFile:
					str = Path.GetFileNameWithoutExtension(
						AppState2.Locale.Project.ScnFilePaths[num1]);
					break;

				case ExportScope.WholeLog:
					// The name is the log start and end times joined by Resources.gfx.
					str = FileTimeHelper.FormatFileTimeDetailed(AppState2.Locale.Project.LogStartTime)
						+ Resources.gfx
						+ FileTimeHelper.FormatFileTimeDetailed(AppState2.Locale.Project.LogEndTime);
					break;

				case ExportScope.PerTimeRange:
					if (!AppState2.Locale.Segments.Items[num1].IsEnabled)
					{
						continue;
					}

					str = FileTimeHelper.FormatFileTimeDetailed(AppState2.Locale.Segments.Items[num1].StartTicks)
						+ Resources.gfx
						+ FileTimeHelper.FormatFileTimeDetailed(AppState2.Locale.Segments.Items[num1].EndTicks);
					break;

				default:
					throw new ArgumentOutOfRangeException(ResourceStrings.Get(39007));
			}

			// Each output is first written to a temporary name (str plus Resources.gfy) and
			// renamed only after Export succeeds.
			string directoryName = Path.Combine(job.OutputDirectory, str + 
				Resources.gfy);

			// While that name exists, its extension is replaced by Resources.gfu plus a counter,
			// trying 1, 2, 3 and so on until a free name is found.
			int num2 = 1;
			while (File.Exists(directoryName))
			{
				directoryName = Path.ChangeExtension(directoryName,
					Resources.gfu + TextFormatter.ToText(num2));

				num2++;
			}

			progress.SetStep(Path.GetFileNameWithoutExtension(directoryName));

			// On failure the temporary file is deleted and the worker stops with Result false.
			if (!job.Options.Export(templatePath, directoryName, num1, progress))
			{
				File.Delete(directoryName);
				return;
			}

			string name = Path.Combine(job.OutputDirectory, str + job.OutputSuffix);

			// The old final file is removed first because File.Move throws when the destination
			// exists.
			File.Delete(name);

			// A CheckSum of zero discards this output: the temporary file is deleted and nothing
			// is added to Files, although the old final file is already gone.
			if (job.Options.CheckSum == 0u)
			{
				File.Delete(directoryName);
				continue;
			}

			File.Move(directoryName, name);

			// Files collects only the outputs that were moved into place, in loop order.
			job.Files.Add(name);
		}

		e.Result = true;
	}

	/// <summary>
	/// Picks the first i from 1 for which filePath, with its extension changed to Resources.gfu
	/// plus i, names no existing file. It creates the companion folder, then writes a header with a
	/// mode-dependent first line, two Resources.gfx lines, the current date and time, and
	/// Resources.gfw. Either failure shows the exception message, removes what was made and returns
	/// false.
	/// </summary>
	private bool CreateTempOutput(string filePath, out string tempPath)
	{
		int i;
		for (i = 1; File.Exists(tempPath = Path.ChangeExtension(filePath, Resources.gfu + i)); i++){}

		string folderPath = tempPath + Resources.gga;

		try
		{
			Directory.CreateDirectory(folderPath);
		}
		catch (Exception ex)
		{
			MessageHelper.ShowError(new[] {
				Resources.ghh, ex.Message});

			DeleteTempOutput(tempPath);

			return false;
		}

		try
		{
			DateTime datetime = DateTime.Now;
			StringBuilder zipInfo = new StringBuilder();
			zipInfo.AppendLine(m_mode == ExportMode.FileNamesInText ? Resources.gem : 
				Resources.gfn);
			zipInfo.AppendLine(Resources.gfx);
			zipInfo.AppendLine(Resources.gfx);
			zipInfo.AppendLine(datetime.ToShortDateString() + Resources.gfv +
												datetime.ToLongTimeString());
			zipInfo.AppendLine(Resources.gfw);

			File.WriteAllText(tempPath, zipInfo.ToString());
		}
		catch (Exception ex)
		{
			MessageHelper.ShowError(new[] {
				Resources.ghh, ex.Message});

			DeleteTempOutput(tempPath);

			return false;
		}

		return true;
	}
	/// <summary>
	/// Deletes the existing target file and its companion folder, then moves the temporary pair
	/// into their places. If a move throws after the deletes, the old output is already gone and
	/// false is returned.
	/// </summary>
	private static bool ReplaceOutput(string targetPath, string tempPath)
	{
		string str = targetPath + Resources.gga;
		string str1 = str;

		string str2 = tempPath + Resources.gga;
		string str3 = str2;

		try
		{
			if (File.Exists(targetPath))
			{
				File.Delete(targetPath);
			}

			if (Directory.Exists(str1))
			{
				Directory.Delete(str1, true);
			}

			File.Move(tempPath, targetPath);
			Directory.Move(str3, str1);
		}
		catch (Exception ex)
		{
			MessageHelper.ShowError(new[] {
				Resources.ghh, ex.Message});

			return false;
		}
		return true;
	}
	/// <summary>
	/// Each part is deleted only if it exists, so this also works after a partial CreateTempOutput.
	/// </summary>
	private static void DeleteTempOutput(string tempPath)
	{
		if (File.Exists(tempPath))
		{
			File.Delete(tempPath);
		}

		string str = tempPath + Resources.gga;

		if (Directory.Exists(str))
		{
			Directory.Delete(str, true);
		}
	}
	protected override void Dispose(bool disposing)
	{
		bool flag = disposing;
		bool flag1 = flag;

		if (flag1 && components != null)
		{
			components.Dispose();
		}

		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds and lays out the controls. The item order of m_cbAreaTypez must match the
	/// AreaTypeIndex values the constructor applies.
	/// </summary>
	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportDialog));

		m_themeController = new C1ThemeController();

		m_btnOk = new C1Button();
		m_btnCancel = new C1Button();
		m_cbEncExtension = new ChunkBounds();

		m_cbDefaExtension = new ChunkBounds();
		m_cbTimeFormat = new ChunkBounds();
		m_cbAreaType = new ChunkBounds();
		m_rbScnFile = new CheckButton();

		m_rbDbFile = new CheckButton();
		m_cbAutoRefreshz = new CheckButton();
		m_gbComOption = new GroupBox();
		m_tblComOption = new TableLayoutPanel();

		m_lbAutoRefreshz = new Label();
		m_rbUseCache = new CheckButton();
		m_lbDefaExtension = new Label();
		m_lbAreaType = new Label();
		m_cbTimeFormatz = new ChunkBounds();

		m_cbAreaTypez = new C1ComboBox();
		m_gbOutputOptions = new GroupBox();
		m_tblOutputOptions = new TableLayoutPanel();
		m_lbOutputCSVFile = new Label();

		m_lbOutputScnEnc = new Label();
		m_lbOutputScnList = new Label();
		m_lbOutputFileName = new Label();
		m_txtDefaFileName = new ChunkBounds();

		m_pnlOutputFileName = new FlowLayoutPanel();
		m_rbUseSequentialNumber = new OptionButton();
		m_rbUseTimeRange = new OptionButton();
		m_rbUseNumbering = new OptionButton();
		m_pnlOutputScnEnc = new FlowLayoutPanel();

		m_rbUseIns = new OptionButton();
		m_rbUseZip = new OptionButton();
		m_pnlOutputCSVFile = new FlowLayoutPanel();
		m_rbCreateList = new CheckButton();

		m_rbNotCreateList = new CheckButton();
		m_dlgFolder = new FolderBrowserDialog();
		m_dlgSave = new SaveFileDialog();
		((ISupportInitialize)m_themeController).BeginInit();
		((ISupportInitialize)m_btnOk).BeginInit();
		((ISupportInitialize)m_btnCancel).BeginInit();
		m_gbComOption.SuspendLayout();

		m_tblComOption.SuspendLayout();
		((ISupportInitialize)m_cbAreaTypez).BeginInit();
		m_gbOutputOptions.SuspendLayout();
		m_tblOutputOptions.SuspendLayout();
		m_pnlOutputFileName.SuspendLayout();

		m_pnlOutputScnEnc.SuspendLayout();
		m_pnlOutputCSVFile.SuspendLayout();
		SuspendLayout();

		resources.ApplyResources(m_btnOk, "m_btnOk");
		m_btnOk.Name = "m_btnOk";
		m_themeController.SetTheme(m_btnOk, "(default)");
		m_btnOk.UseVisualStyleBackColor = true;
		m_btnOk.VisualStyleBaseStyle = VisualStyle.Office2010Blue;

		m_btnOk.Click += new EventHandler(OnOkClick);

		m_btnCancel.DialogResult = DialogResult.Cancel;
		resources.ApplyResources(m_btnCancel, "m_btnCancel");
		m_btnCancel.Name = "m_btnCancel";
		m_themeController.SetTheme(m_btnCancel, "(default)");
		m_btnCancel.UseVisualStyleBackColor = true;
		m_btnCancel.VisualStyleBaseStyle = VisualStyle.Office2010Blue;

		resources.ApplyResources(m_cbEncExtension, "m_cbEncExtension");
		m_cbEncExtension.ApplyDropDownStyle = 1;
		m_cbEncExtension.FormattingType = 60;
		m_cbEncExtension.Name = "m_cbEncExtension";
		m_themeController.SetTheme(m_cbEncExtension, "(default)");
		m_cbEncExtension.SpinButtonStyle = "ins";

		m_cbEncExtension.VisibleButtons = DropDownControlButtonFlags.None;

		resources.ApplyResources(m_cbDefaExtension, "m_cbDefaExtension");
		m_cbDefaExtension.ApplyDropDownStyle = 2;
		m_cbDefaExtension.FormattingType = 60;
		m_cbDefaExtension.Name = "m_cbDefaExtension";
		m_themeController.SetTheme(m_cbDefaExtension, "(default)");
		m_cbDefaExtension.SpinButtonStyle = "System";

		m_cbDefaExtension.VisibleButtons = DropDownControlButtonFlags.None;

		resources.ApplyResources(m_cbTimeFormat, "m_cbTimeFormat");
		m_cbTimeFormat.ApplyDropDownStyle = 2;
		m_cbTimeFormat.FormattingType = 60;
		m_cbTimeFormat.Name = "m_cbTimeFormat";
		m_themeController.SetTheme(m_cbTimeFormat, "(default)");
		m_cbTimeFormat.SpinButtonStyle = "System";

		m_cbTimeFormat.VisibleButtons = DropDownControlButtonFlags.None;

		resources.ApplyResources(m_cbAreaType, "m_cbAreaType");
		m_cbAreaType.ApplyDropDownStyle = 1;
		m_cbAreaType.FormattingType = 60;
		m_cbAreaType.Name = "m_cbAreaType";
		m_themeController.SetTheme(m_cbAreaType, "(default)");
		m_cbAreaType.SpinButtonStyle = "System";

		m_cbAreaType.VisibleButtons = DropDownControlButtonFlags.None;

		resources.ApplyResources(m_rbScnFile, "m_rbScnFile");
		m_rbScnFile.Name = "m_rbScnFile";
		m_themeController.SetTheme(m_rbScnFile, "(default)");
		m_rbScnFile.UseVisualStyleBackColor = true;
		resources.ApplyResources(m_rbDbFile, "m_rbDbFile");
		m_rbDbFile.Name = "m_rbDbFile";
		m_themeController.SetTheme(m_rbDbFile, "(default)");
		m_rbDbFile.UseVisualStyleBackColor = true;
		resources.ApplyResources(m_cbAutoRefreshz, "m_cbAutoRefreshz");
		m_cbAutoRefreshz.Name = "m_cbAutoRefreshz";
		m_themeController.SetTheme(m_cbAutoRefreshz, "(default)");
		m_cbAutoRefreshz.UseVisualStyleBackColor = true;
		m_gbComOption.Controls.Add(m_tblComOption);
		resources.ApplyResources(m_gbComOption, "m_gbComOption");
		m_gbComOption.Name = "m_gbComOption";
		m_gbComOption.TabStop = false;
		m_themeController.SetTheme(m_gbComOption, "(default)");
		resources.ApplyResources(m_tblComOption, "abb");
		m_tblComOption.Controls.Add(m_lbAutoRefreshz, 2, 3);
		m_tblComOption.Controls.Add(m_rbUseCache, 0, 3);
		m_tblComOption.Controls.Add(m_lbDefaExtension, 2, 2);
		m_tblComOption.Controls.Add(m_lbAreaType, 2, 1);
		m_tblComOption.Controls.Add(m_cbTimeFormat, 3, 1);
		m_tblComOption.Controls.Add(m_cbDefaExtension, 1, 1);
		m_tblComOption.Controls.Add(m_cbAreaType, 1, 2);
		m_tblComOption.Controls.Add(m_cbEncExtension, 1, 0);
		m_tblComOption.Controls.Add(m_rbScnFile, 0, 0);
		m_tblComOption.Controls.Add(m_cbAutoRefreshz, 0, 2);
		m_tblComOption.Controls.Add(m_rbDbFile, 0, 1);
		m_tblComOption.Controls.Add(m_cbTimeFormatz, 3, 2);
		m_tblComOption.Controls.Add(m_cbAreaTypez, 1, 3);
		m_tblComOption.Name = "abb";
		m_themeController.SetTheme(m_tblComOption, "(default)");
		resources.ApplyResources(m_lbAutoRefreshz, "m_lbAutoRefreshz");
		m_lbAutoRefreshz.Name = "m_lbAutoRefreshz";
		m_themeController.SetTheme(m_lbAutoRefreshz, "(default)");
		resources.ApplyResources(m_rbUseCache, "m_rbUseCache");
		m_rbUseCache.Name = "m_rbUseCache";
		m_themeController.SetTheme(m_rbUseCache, "(default)");
		m_rbUseCache.UseVisualStyleBackColor = true;
		resources.ApplyResources(m_lbDefaExtension, "m_lbDefaExtension");
		m_lbDefaExtension.Name = "m_lbDefaExtension";
		m_themeController.SetTheme(m_lbDefaExtension, "(default)");
		resources.ApplyResources(m_lbAreaType, "m_lbAreaType");
		m_lbAreaType.Name = "m_lbAreaType";
		m_themeController.SetTheme(m_lbAreaType, "(default)");
		resources.ApplyResources(m_cbTimeFormatz, "m_cbTimeFormatz");
		m_cbTimeFormatz.ApplyDropDownStyle = 1;
		m_cbTimeFormatz.FormattingType = 60;
		m_cbTimeFormatz.Name = "m_cbTimeFormatz";
		m_themeController.SetTheme(m_cbTimeFormatz, "(default)");
		m_cbTimeFormatz.SpinButtonStyle = "System";

		m_cbTimeFormatz.VisibleButtons = DropDownControlButtonFlags.None;

		m_cbAreaTypez.AllowSpinLoop = false;
		resources.ApplyResources(m_cbAreaTypez, "m_cbAreaTypez");
		m_cbAreaTypez.Cursor = Cursors.Arrow;
		m_cbAreaTypez.DropDownStyle = DropDownStyle.DropDownList;
		m_cbAreaTypez.ImagePadding = new Padding(0);
		m_cbAreaTypez.Items.Add("95");
		m_cbAreaTypez.Items.Add("90");
		m_cbAreaTypez.Items.Add("50");
		m_cbAreaTypez.Items.Add("30");
		m_cbAreaTypez.Items.Add("0");
		m_cbAreaTypez.ItemsDisplayMember = "";
		m_cbAreaTypez.ItemsValueMember = "";
		m_cbAreaTypez.Name = "m_cbAreaTypez";
		m_themeController.SetTheme(m_cbAreaTypez, "(default)");
		m_cbAreaTypez.VisualStyle = VisualStyle.Office2007Blue;
		m_cbAreaTypez.VisualStyleBaseStyle = VisualStyle.Office2007Blue;

		m_gbOutputOptions.Controls.Add(m_tblOutputOptions);
		resources.ApplyResources(m_gbOutputOptions, "m_gbOutputOptions");
		m_gbOutputOptions.Name = "m_gbOutputOptions";
		m_gbOutputOptions.TabStop = false;
		m_themeController.SetTheme(m_gbOutputOptions, "(default)");
		resources.ApplyResources(m_tblOutputOptions, "tableLayoutPanel1");
		m_tblOutputOptions.Controls.Add(m_lbOutputCSVFile, 0, 3);
		m_tblOutputOptions.Controls.Add(m_lbOutputScnEnc, 0, 2);
		m_tblOutputOptions.Controls.Add(m_lbOutputScnList, 0, 1);
		m_tblOutputOptions.Controls.Add(m_lbOutputFileName, 0, 0);
		m_tblOutputOptions.Controls.Add(m_txtDefaFileName, 1, 0);
		m_tblOutputOptions.Controls.Add(m_pnlOutputFileName, 1, 1);
		m_tblOutputOptions.Controls.Add(m_pnlOutputScnEnc, 1, 2);
		m_tblOutputOptions.Controls.Add(m_pnlOutputCSVFile, 1, 3);
		m_tblOutputOptions.Name = "tableLayoutPanel1";
		m_themeController.SetTheme(m_tblOutputOptions, "(default)");
		resources.ApplyResources(m_lbOutputCSVFile, "m_lbOutputCSVFile");
		m_lbOutputCSVFile.Name = "m_lbOutputCSVFile";
		m_themeController.SetTheme(m_lbOutputCSVFile, "(default)");
		resources.ApplyResources(m_lbOutputScnEnc, "m_lbOutputScnEnc");
		m_lbOutputScnEnc.Name = "m_lbOutputScnEnc";
		m_themeController.SetTheme(m_lbOutputScnEnc, "(default)");
		resources.ApplyResources(m_lbOutputScnList, "m_lbOutputScnList");
		m_lbOutputScnList.Name = "m_lbOutputScnList";
		m_themeController.SetTheme(m_lbOutputScnList, "(default)");
		resources.ApplyResources(m_lbOutputFileName, "m_lbOutputFileName");
		m_lbOutputFileName.Name = "m_lbOutputFileName";
		m_themeController.SetTheme(m_lbOutputFileName, "(default)");
		resources.ApplyResources(m_txtDefaFileName, "m_txtDefaFileName");
		m_txtDefaFileName.FormattingType = 60;
		m_txtDefaFileName.Name = "m_txtDefaFileName";
		m_themeController.SetTheme(m_txtDefaFileName, "(default)");
		m_txtDefaFileName.SpinButtonStyle = "System";

		m_txtDefaFileName.VisibleButtons = DropDownControlButtonFlags.None;

		resources.ApplyResources(m_pnlOutputFileName, "m_pnlOutputFileName");
		m_pnlOutputFileName.Controls.Add(m_rbUseSequentialNumber);
		m_pnlOutputFileName.Controls.Add(m_rbUseTimeRange);
		m_pnlOutputFileName.Controls.Add(m_rbUseNumbering);
		m_pnlOutputFileName.Name = "m_pnlOutputFileName";
		m_themeController.SetTheme(m_pnlOutputFileName, "(default)");
		resources.ApplyResources(m_rbUseSequentialNumber, "m_rbUseSequentialNumber");
		m_rbUseSequentialNumber.Checked = true;
		m_rbUseSequentialNumber.Name = "m_rbUseSequentialNumber";
		m_rbUseSequentialNumber.TabStop = true;
		m_themeController.SetTheme(m_rbUseSequentialNumber, "(default)");
		m_rbUseSequentialNumber.UseVisualStyleBackColor = true;
		resources.ApplyResources(m_rbUseTimeRange, "m_rbUseTimeRange");
		m_rbUseTimeRange.Name = "m_rbUseTimeRange";
		m_themeController.SetTheme(m_rbUseTimeRange, "(default)");
		m_rbUseTimeRange.UseVisualStyleBackColor = true;
		resources.ApplyResources(m_rbUseNumbering, "m_rbUseNumbering");
		m_rbUseNumbering.Checked = true;
		m_rbUseNumbering.Name = "m_rbUseNumbering";
		m_rbUseNumbering.TabStop = true;
		m_themeController.SetTheme(m_rbUseNumbering, "(default)");
		m_rbUseNumbering.UseVisualStyleBackColor = true;
		resources.ApplyResources(m_pnlOutputScnEnc, "m_pnlOutputScnEnc");
		m_pnlOutputScnEnc.Controls.Add(m_rbUseIns);
		m_pnlOutputScnEnc.Controls.Add(m_rbUseZip);
		m_pnlOutputScnEnc.Name = "m_pnlOutputScnEnc";
		m_themeController.SetTheme(m_pnlOutputScnEnc, "(default)");
		resources.ApplyResources(m_rbUseIns, "m_rbUseIns");
		m_rbUseIns.Checked = true;
		m_rbUseIns.Name = "m_rbUseIns";
		m_rbUseIns.TabStop = true;
		m_themeController.SetTheme(m_rbUseIns, "(default)");
		m_rbUseIns.UseVisualStyleBackColor = true;
		resources.ApplyResources(m_rbUseZip, "m_rbUseZip");
		m_rbUseZip.Name = "m_rbUseZip";
		m_themeController.SetTheme(m_rbUseZip, "(default)");
		m_rbUseZip.UseVisualStyleBackColor = true;
		resources.ApplyResources(m_pnlOutputCSVFile, "m_pnlOutputCSVFile");
		m_pnlOutputCSVFile.Controls.Add(m_rbCreateList);
		m_pnlOutputCSVFile.Controls.Add(m_rbNotCreateList);
		m_pnlOutputCSVFile.Name = "m_pnlOutputCSVFile";
		m_themeController.SetTheme(m_pnlOutputCSVFile, "(default)");
		resources.ApplyResources(m_rbCreateList, "m_rbCreateList");
		m_rbCreateList.Name = "m_rbCreateList";
		m_themeController.SetTheme(m_rbCreateList, "(default)");
		m_rbCreateList.UseVisualStyleBackColor = true;
		resources.ApplyResources(m_rbNotCreateList, "m_rbNotCreateList");
		m_rbNotCreateList.Name = "m_rbNotCreateList";
		m_themeController.SetTheme(m_rbNotCreateList, "(default)");
		m_rbNotCreateList.UseVisualStyleBackColor = true;
		m_dlgSave.RestoreDirectory = true;

		AcceptButton = m_btnOk;
		resources.ApplyResources(this, "$this");
		AutoScaleMode = AutoScaleMode.Dpi;
		CancelButton = m_btnCancel;

		Controls.Add(m_gbOutputOptions);
		Controls.Add(m_gbComOption);
		Controls.Add(m_btnOk);
		Controls.Add(m_btnCancel);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "m_ins";
		ShowIcon = false;
		ShowInTaskbar = false;
		m_themeController.SetTheme(this, "(default)");
		((ISupportInitialize)m_themeController).EndInit();
		((ISupportInitialize)m_btnOk).EndInit();
		((ISupportInitialize)m_btnCancel).EndInit();
		m_gbComOption.ResumeLayout(false);

		m_tblComOption.ResumeLayout(false);
		m_tblComOption.PerformLayout();
		((ISupportInitialize)m_cbAreaTypez).EndInit();
		m_gbOutputOptions.ResumeLayout(false);
		m_tblOutputOptions.ResumeLayout(false);

		m_tblOutputOptions.PerformLayout();
		m_pnlOutputFileName.ResumeLayout(false);
		m_pnlOutputFileName.PerformLayout();
		m_pnlOutputScnEnc.ResumeLayout(false);
		m_pnlOutputScnEnc.PerformLayout();
		m_pnlOutputCSVFile.ResumeLayout(false);
		m_pnlOutputCSVFile.PerformLayout();
		ResumeLayout(false);

	}

	#region Fields
	/// <summary>
	/// Set by the constructor, possibly rewritten by OnOkClick, and read by CreateTempOutput.
	/// </summary>
	private ExportMode m_mode;
	
	private IContainer components;
	private C1ThemeController m_themeController;
	private C1Button m_btnOk;
	private C1Button m_btnCancel;
	private FolderBrowserDialog m_dlgFolder;
	private GroupBox m_gbComOption;
	private SaveFileDialog m_dlgSave;
	private TableLayoutPanel m_tblComOption;

	private Label m_lbDefaExtension;
	private Label m_lbAreaType;
	private GroupBox m_gbOutputOptions;
	private TableLayoutPanel m_tblOutputOptions;
	private Label m_lbOutputFileName;
	private Label m_lbOutputScnList;
	private FlowLayoutPanel m_pnlOutputFileName;

	private Label m_lbOutputScnEnc;
	private FlowLayoutPanel m_pnlOutputScnEnc;
	private C1ComboBox m_cbAreaTypez;
	private Label m_lbAutoRefreshz;
	private Label m_lbOutputCSVFile;
	private FlowLayoutPanel m_pnlOutputCSVFile;
	#endregion

	/// <summary>
	/// Carries the output folder, file suffix, options and scope into RunExport through the DoWork
	/// argument. The read-only Files list, created per job, returns the paths that were written.
	/// </summary>
	private class ExportJob
	{
		/// <summary>
		/// 출력 폴더 경로입니다.
		/// </summary>
		internal string OutputDirectory 
		{
			get { return m_outputDirectory; }

			set { m_outputDirectory = value; }
		}
		private string m_outputDirectory;

		/// <summary>
		/// 출력 파일 이름 뒤에 붙는 문자열입니다.
		/// </summary>
		internal string OutputSuffix 
		{
			get { return m_outputSuffix; }

			set { m_outputSuffix = value; }
		}
		private string m_outputSuffix;

		/// <summary>
		/// 내보내기에 사용하는 설정입니다.
		/// </summary>
		internal LayoutHelpers Options 
		{
			get { return m_options; }

			set { m_options = value; }
		}
		private LayoutHelpers m_options;

		/// <summary>
		/// 내보내기 범위입니다.
		/// </summary>
		internal ExportScope Scope 
		{
			get { return m_scope; }

			set { m_scope = value; }
		}
		private ExportScope m_scope;

		/// <summary>
		/// 내보낸 파일 경로 목록입니다.
		/// </summary>
		internal List<string> Files 
		{
			get { return m_files; }
		}

		private readonly List<string> m_files = 
			new List<string>();
	}
}
