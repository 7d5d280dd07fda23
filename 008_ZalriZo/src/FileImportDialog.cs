/*
 * A dialog for picking a data file, a companion path or calibration file and a list of cloud
 * files, plus a parameter, time zone, origin and offset, which it checks before handing them to
 * Prepare. Choosing a data file scans that file's folder for companion files and fills the text
 * boxes and the Items list from what it finds. Items and the itemsGrid rows are kept in step:
 * AddDataFiles rebuilds both in one sorted order, and removal deletes the same index from each.
 * exportInfo supplies the name that item prefixes must match, the time range shown in pathStart
 * and the values for the world file export.
 */
using ZalriZo.Data.Import;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Properties = ZalriZo.Properties;
using ChunkBounds = ImportNumberBox;
using OptionRadioButton = OptionButton;

internal partial class FileImportDialog : ActivationAwareForm
{
    /// <summary>
    /// Full paths of the chosen cloud files; entry i is shown in grid row i, which OnRemoveRowClick
    /// relies on.
    /// </summary>
    readonly List<string> Items;
    readonly string addRowText;
    readonly SheetLoader sheetLoader;
    readonly ParameterFileLoader parameterFileLoader;
    /// <summary>
    /// Readonly, so only the constructor can set it; it is still false while the constructor fills
    /// timeZones, so selection changes raised then do not reach UpdateFileInfo.
    /// </summary>
    readonly bool isInitialized;
    /// <summary>
    /// Data gives FileName for the prefix check, StartTimeUtc and EndTimeUtc as Windows file times,
    /// and Left and Right for the world file.
    /// </summary>
    ExportInfo exportInfo;
    /// <summary>
    /// Value written back into offsetZ whenever addRow is clicked.
    /// </summary>
    double defaultOffsetZ;

    private System.ComponentModel.IContainer components;
    private C1.Win.C1Themes.C1ThemeController themeController;
    private C1.Win.C1Input.C1Button okButton;
    private C1.Win.C1Input.C1Button cancelButton;
    private C1.Win.C1Input.C1TextBox dataFilePath;
    private C1.Win.C1Input.C1Button selectDataFileButton;
    private C1.Win.C1Input.C1Button selectPathFileButton;
    private C1.Win.C1Input.C1TextBox pathFilePath;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label pathStart;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.OpenFileDialog dataFileOpen;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.OpenFileDialog openItemMultipleDialog;
    private System.Windows.Forms.Label label13;
    private C1.Win.C1Input.C1Button addRow;
    private C1.Win.C1Input.C1DropDownControl parameterDropDown;
    private System.Windows.Forms.Label label1;
    private C1.Win.C1FlexGrid.C1FlexGrid itemsGrid;
    private System.Windows.Forms.TableLayoutPanel itemsEditorLayout;
    private System.Windows.Forms.FlowLayoutPanel offsetLayout;
    private System.Windows.Forms.Label label15;
    private System.Windows.Forms.Label label16;
    private System.Windows.Forms.FlowLayoutPanel pathRecordTimeLayout;
    private C1.Win.C1Input.C1Button findPath;
    private C1.Win.C1Command.C1ContextMenu selectedItemMenu;
    private C1.Win.C1Command.C1CommandLink removeLink;
    private C1.Win.C1Command.C1CommandHolder ct;
    private C1.Win.C1Command.C1Command removeItem;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.FlowLayoutPanel itemsEditor;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label outputPathLabel;
    private C1.Win.C1Input.C1TextBox exportDir;
    private System.Windows.Forms.Label label11;
    private C1.Win.C1Input.C1ComboBox timeZones;

    internal FileImportDialog()
	{
        Items = new List<string>();
        sheetLoader = new SheetLoader();
        parameterFileLoader = new ParameterFileLoader();

        // Must run before the bindings and property writes below, since it creates every control
        // they touch.
        InitializeComponent();
        LayOutPlainly();

        // Bind origin inputs to the origin option.
        originX.DataBindings.Add("Enabled", originCheckButton, "Checked");
        originY.DataBindings.Add("Enabled", originCheckButton, "Checked");

        // Set input control background color.
        dataFilePath.BackColor = Color.White;
        pathFilePath.BackColor = Color.White;
        exportDir.BackColor = Color.White;

        // Set path flex grid backcolor
        itemsGrid.Styles.EmptyArea.BackColor = itemsGrid.Styles.Normal.BackColor;
        itemsGrid.Styles["Highlight"].Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.None;

        // Bind offset inputs to the record time option.
        offsetZ.DataBindings.Add("Enabled", refechaRadioButton, "Checked");
        // addRow also follows refechaRadioButton, though OnSelectDataFileButtonClick later sets
        // addRow.Enabled to true directly.
        addRow.DataBindings.Add("Enabled", refechaRadioButton, "Checked");
        addRowText = addRow.Text;

        originX.Value = AppState2.Session.OriginX;
        originY.Value = AppState2.Session.OriginY;
        parameterDropDown.Value = Properties.Resources.glz;
        // Tag 0 means no parameter chosen yet; ConfirmButtonClick refuses to continue while it is
        // 0.
        parameterDropDown.Tag = 0;

        // Preselects the entry whose Id equals the local zone; if none matches, the combo keeps
        // its default selection.
        foreach (TimeZoneInfo z in TimeZoneInfo.GetSystemTimeZones())
        {
            timeZones.Items.Add(z);
            if (z.Id == TimeZoneInfo.Local.Id)
                timeZones.SelectedIndex = timeZones.Items.Count - 1;
        }
        isInitialized = true;
    }

    private void ParameterDropDown_DropDownClosed(object sender, DropDownClosedEventArgs args)
    {
        AppState2.MainForm.Activate();
    }

    /// <summary>
    /// The hit row is made current before the menu opens, so the remove command acts on the row
    /// that was right-clicked; clicks below the last row give a negative row and no menu.
    /// </summary>
    private void ItemsGrid_MouseUp(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Right)
        {
            var r = itemsGrid.HitTest();
            if (r.Row >= 0)
            {
                itemsGrid.Row = r.Row;
                selectedItemMenu.ShowContextMenu(itemsGrid, e.Location);
            }
        }
    }

    /// <summary>
    /// Cancelling the file dialog leaves every field as it was; otherwise the folder is scanned,
    /// LoadDataFile runs, and OK is enabled only if the scan put at least one cloud file into
    /// Items.
    /// </summary>
    private void OnSelectDataFileButtonClick(object sender, EventArgs e)
	{
		string path = dataFilePath.Text;
        if (!string.IsNullOrWhiteSpace(path))
            dataFileOpen.InitialDirectory = Path.GetDirectoryName(path);

        if (dataFileOpen.ShowDialog(this) != DialogResult.OK)
            return;

        dataFilePath.Text = dataFileOpen.FileName;
        FindFileAndSetTextFromFileExtension();
        selectPathFileButton.Enabled = true;

        addRow.Enabled = true;
        LoadDataFile();
        okButton.Enabled = Items.Count > 0;
    }

    /// <summary>
    /// The chosen files replace the current list rather than adding to it, because AddDataFiles
    /// clears Items first; the data file's folder decides which rows show a short name.
    /// </summary>
    private void OnAddDataFileButtonClick(object sender, EventArgs e)
	{
		DialogResult result = openItemMultipleDialog.ShowDialog(this);

        if (result == DialogResult.OK)
		{
			string path = Path.GetDirectoryName(dataFilePath.Text);
			AddDataFiles(openItemMultipleDialog.FileNames, path);

            okButton.Enabled = Items.Count > 0;
        }
    }

    /// <summary>
    /// Wired to addRow's Click, not to a value change, and resets offsetZ to defaultOffsetZ.
    /// </summary>
    private void OnOffsetZValueChanged(object sender, EventArgs e)
    {
        offsetZ.Value = defaultOffsetZ;
    }

    /// <summary>
    /// Removing from both Items and the grid at the same index keeps them aligned; okButton is not
    /// re-evaluated here.
    /// </summary>
    private void OnRemoveRowClick(object sender, C1.Win.C1Command.ClickEventArgs e)
    {
        int rowIndex = itemsGrid.Row;
        if (rowIndex < 0)
            return;
        Items.RemoveAt(rowIndex);
        itemsGrid.RemoveItem(rowIndex);
    }

    private void TimeZones_SelectedItemChanged(object sender, EventArgs e)
    {
        if (isInitialized && exportInfo != null)
            UpdateFileInfo();
    }

    /// <summary>
    /// Writes the world file under the output directory with a resource-given name, passing Right
    /// before Left, then opens it through the shell; any exception is reported together with its
    /// message.
    /// </summary>
    private void ExportButtonClick(object sender, EventArgs args)
	{
		string fp = Path.Combine(AppState2.AppPaths.OutputDirectory, Properties.Resources.gfu);
		try
		{
			WorldFileWriter.WriteWorldFile(fp, exportInfo.Data.Right, exportInfo.Data.Left);
            System.Diagnostics.Process.Start(fp);
        }
		catch(Exception e)
		{
			MessageHelper.ShowMessage(new[] { Properties.Resources.ghh, e.Message });
		}
	}

	/// <summary>
	/// Checks run in order: parameter chosen, at least one item, companion file, then each item;
	/// the first failure shows a message and keeps the dialog open. Only when Prepare returns true
	/// does the dialog close with OK.
	/// </summary>
	private void ConfirmButtonClick(object sender, EventArgs e)
	{
        int items = (int)parameterDropDown.Tag;
        if(items == 0)
        {
            MessageHelper.ShowMessage(new[] { Properties.Resources.gjt });
            return;
        }

		if (Items.Count < 1)
		{
            MessageHelper.ShowMessage(new[] { Properties.Resources.gju });
            return;
        }

		// A blank pathFilePath passes, because IsValidPointCloudId accepts blank input.
		if (!IsValidPointCloudId(pathFilePath.Text))
		{
            MessageHelper.ShowMessage(new[] { Properties.Resources.gjv, Properties.Resources.gjw });
            return;
        }

		for (int i = 0; i < Items.Count; i++)
		{
			if (!IsValidPointCloudId(Items[i]))
			{
                MessageHelper.ShowMessage(new[] { Properties.Resources.gjx, Properties.Resources.gjw });
                return;
            }
		}

		Items.Sort();

        var tz = timeZones.SelectedItem as TimeZoneInfo;
		if (Prepare(items, tz.Id))
		{
			DialogResult = DialogResult.OK;
			Close();
		}
    }

	/// <summary>
	/// Looks for .fccal files first, then, only if there are none, for calibration archives. found
	/// becomes true only when an archive also holds a .raw entry; in that case exportDir already
	/// points at the archive and the .erdts search is skipped. With exactly one .fccal, found stays
	/// false, so .erdts is still searched.
	/// </summary>
	private void FindFileAndSetTextFromFileExtension()
	{
		string dataPath = Path.GetDirectoryName(dataFilePath.Text);

		string[] antennaFiles = Directory.GetFiles(dataPath, "*.fccal", SearchOption.TopDirectoryOnly);

        bool found = false;
		if (antennaFiles.Length == 1)
		{
			pathFilePath.Text = antennaFiles[0];
		}
		else if (antennaFiles.Length > 1)
		{
			DisplayAntennaPathSelector(dataPath, antennaFiles);
		}
		else
			found = FindFileLidarCalibration(dataPath);

        if (!found)
        {
            string[] outputs = Directory.GetFiles(dataPath, "*.erdts", SearchOption.TopDirectoryOnly);
            if (outputs.Length != 0)
                exportDir.Text = outputs[0];
        }

        // Cloud timestamps
        string[] clouds = Directory.GetFiles(dataPath, "*.rcloud", SearchOption.TopDirectoryOnly);

		// Only 1 to 31 cloud files are loaded; with 0 or, say, 40 files the current list is left
		// as it was.
		if (clouds.Length > 0 && clouds.Length < 32)
			AddDataFiles(clouds, dataPath);
	}

    /// <summary>
    /// Cancelling the selector leaves pathFilePath unchanged; the selected name is joined to
    /// dataPath.
    /// </summary>
    private void DisplayAntennaPathSelector(string dataPath, IEnumerable<string> entries)
	{
		using (FileListDialog selector = new FileListDialog(entries))
		{
			if (selector.ShowDialog(this) == DialogResult.OK)
				pathFilePath.Text = Path.Combine(dataPath, selector.SelectedItem);
		}
	}

    /// <summary>
    /// The first archive holding the calibration yaml entry wins; its .raw entry decides the return
    /// value, and later archives are not examined even when false is returned.
    /// </summary>
    private bool FindFileLidarCalibration(string dataPath)
	{
		string[] files = Directory.GetFiles(dataPath, "*.yaml.calibration", SearchOption.TopDirectoryOnly);
		foreach (string file in files)
		{
			using (var zip = new C1.C1Zip.C1ZipFile(file))
			{
				if (ZipFile.EntryByExtension(zip, ".SettingsForCarriedLiDAR.calibrations.yaml") != null)
				{
					pathFilePath.Text = file;
					if (ZipFile.EntryByExtension(zip, ".raw") != null)
					{ 
						exportDir.Text = file;
						return true;
					}
					else
						return false;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Items is sorted with the default string comparer before rows are added, so grid row order
	/// matches list order; files in path show only their file name, others their full path.
	/// </summary>
	private void AddDataFiles(IEnumerable<string> items, string path)
	{
        Items.Clear();

		Items.AddRange(items);
		Items.Sort();

        itemsGrid.Rows.Count = 0;
		foreach (string item in Items)
		{
            itemsGrid.AddItem(System.IO.Path.GetDirectoryName(item) == path ? Path.GetFileName(item) : item);
        }
	}

	/// <summary>
	/// Blank input counts as valid. Otherwise the first 15 characters of the file name without
	/// extension must equal the current data file's name without extension, ignoring case: for
	/// "ABCDEFGHIJKLMNO_01.rcloud" the prefix "ABCDEFGHIJKLMNO" is compared. Names shorter than 15
	/// characters fail.
	/// </summary>
	private bool IsValidPointCloudId(string fullPath)
	{
		if (string.IsNullOrWhiteSpace(fullPath))
			return true;

		string currentName = Path.GetFileNameWithoutExtension(exportInfo.Data.FileName);
		if (string.IsNullOrWhiteSpace(currentName))
			return false;

        string fileName = Path.GetFileNameWithoutExtension(fullPath);
        if (fileName.Length < 15)
            return false;

        string prefix = fileName.Substring(0, 15);
		if (string.IsNullOrWhiteSpace(prefix))
			return false;

		if (fullPath.Length < 15)
			return false;

		return string.Equals(currentName, prefix, StringComparison.CurrentCultureIgnoreCase);
	}

	/// <summary>
	/// Uses the zone's BaseUtcOffset, the standard offset without any daylight adjustment; with a
	/// base offset of +09:00, a start of 00:00 UTC is shown as 09:00.
	/// </summary>
	private void UpdateFileInfo()
	{
		TimeSpan offset = FileTimeHelper.FindTimeZoneOrUtc((timeZones.SelectedItem as TimeZoneInfo).Id).BaseUtcOffset;

		var dataStartTimeUtc = DateTime.FromFileTimeUtc(exportInfo.Data.StartTimeUtc) + offset;
		var dataEndTimeUtc = DateTime.FromFileTimeUtc(exportInfo.Data.EndTimeUtc) + offset;

		pathStart.Text = string.Concat(FileTimeHelper.FormatDate(dataStartTimeUtc), "_", FileTimeHelper.FormatDateTimeCustom(dataStartTimeUtc),
			 " - ",
			 FileTimeHelper.FormatDateTimeCustom(dataEndTimeUtc));
	}

	/// <summary>
	/// Maps each import status to its own message; any status not listed falls back to the generic
	/// error text also used when export fails.
	/// </summary>
	private static void FixComplete(ImportErrorKind status)
	{
		switch (status)
		{
			case ImportErrorKind.Success:
                MessageHelper.ShowMessage(new[] { Properties.Resources.gkm });
				break;
			case ImportErrorKind.NoChange:
                MessageHelper.ShowMessage(new[] { Properties.Resources.gkn });
				break;
			case ImportErrorKind.TdMapCreateException:
                MessageHelper.ShowMessage(new[] { Properties.Resources.gko });
				break;
			case ImportErrorKind.InvalidIndex:
                MessageHelper.ShowMessage(new[] { Properties.Resources.gkp });
				break;
			case ImportErrorKind.InconsistencyData:
                MessageHelper.ShowMessage(new[] { Properties.Resources.gkq });
				break;
			case ImportErrorKind.SourceFileUpdateException:
                MessageHelper.ShowMessage(new[] { Properties.Resources.gkr });
				break;
			default:
                MessageHelper.ShowMessage(new[] { Properties.Resources.ghh });
				break;
		}
	}

	#region Dispose
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	#endregion

	#region Windows Form 디자이너에서 생성한 코드
	/// <summary>
	/// Designer layout; note the event wiring: addRow's Click goes to OnOffsetZValueChanged,
	/// findPath to ExportButtonClick and selectPathFileButton to OnAddDataFileButtonClick.
	/// </summary>
	private void InitializeComponent()
	{
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileImportDialog));
        this.themeController = new C1.Win.C1Themes.C1ThemeController();
        this.okButton = new C1.Win.C1Input.C1Button();
        this.cancelButton = new C1.Win.C1Input.C1Button();
        this.dataFilePath = new C1.Win.C1Input.C1TextBox();
        this.selectDataFileButton = new C1.Win.C1Input.C1Button();
        this.selectPathFileButton = new C1.Win.C1Input.C1Button();
        this.pathFilePath = new C1.Win.C1Input.C1TextBox();
        this.label3 = new System.Windows.Forms.Label();
        this.pathStart = new System.Windows.Forms.Label();
        this.label9 = new System.Windows.Forms.Label();
        this.label7 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.label13 = new System.Windows.Forms.Label();
        this.addRow = new C1.Win.C1Input.C1Button();
        this.offsetZ = new ChunkBounds();
        this.refechaRadioButton = new OptionRadioButton();
        this.tdbtRadioButton = new OptionRadioButton();
        this.parameterDropDown = new C1.Win.C1Input.C1DropDownControl();
        this.label1 = new System.Windows.Forms.Label();
        this.itemsGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
        this.itemsEditorLayout = new System.Windows.Forms.TableLayoutPanel();
        this.label11 = new System.Windows.Forms.Label();
        this.label15 = new System.Windows.Forms.Label();
        this.label16 = new System.Windows.Forms.Label();
        this.offsetLayout = new System.Windows.Forms.FlowLayoutPanel();
        this.pathRecordTimeLayout = new System.Windows.Forms.FlowLayoutPanel();
        this.findPath = new C1.Win.C1Input.C1Button();
        this.label4 = new System.Windows.Forms.Label();
        this.itemsEditor = new System.Windows.Forms.FlowLayoutPanel();
        this.originCheckButton = new CheckButton();
        this.originX = new ChunkBounds();
        this.label5 = new System.Windows.Forms.Label();
        this.originY = new ChunkBounds();
        this.timeZones = new C1.Win.C1Input.C1ComboBox();
        this.selectedItemMenu = new C1.Win.C1Command.C1ContextMenu();
        this.removeLink = new C1.Win.C1Command.C1CommandLink();
        this.removeItem = new C1.Win.C1Command.C1Command();
        this.outputPathLabel = new System.Windows.Forms.Label();
        this.exportDir = new C1.Win.C1Input.C1TextBox();
        this.dataFileOpen = new System.Windows.Forms.OpenFileDialog();
        this.openItemMultipleDialog = new System.Windows.Forms.OpenFileDialog();
        this.ct = new C1.Win.C1Command.C1CommandHolder();
        ((System.ComponentModel.ISupportInitialize)(this.themeController)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.okButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.dataFilePath)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.selectDataFileButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.selectPathFileButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pathFilePath)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.addRow)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.parameterDropDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.itemsGrid)).BeginInit();
        this.itemsEditorLayout.SuspendLayout();
        this.offsetLayout.SuspendLayout();
        this.pathRecordTimeLayout.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.findPath)).BeginInit();
        this.itemsEditor.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.timeZones)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.exportDir)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.ct)).BeginInit();
        this.SuspendLayout();
        // 
        // okButton
        // 
        resources.ApplyResources(this.okButton, "okButton");
        this.okButton.Name = "okButton";
        this.themeController.SetTheme(this.okButton, "(default)");
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013White;
        this.okButton.Click += new System.EventHandler(this.ConfirmButtonClick);
        // 
        // cancelButton
        // 
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        resources.ApplyResources(this.cancelButton, "cancelButton");
        this.cancelButton.Name = "cancelButton";
        this.themeController.SetTheme(this.cancelButton, "(default)");
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013White;
        // 
        // dataFilePath
        // 
        resources.ApplyResources(this.dataFilePath, "dataFilePath");
        this.dataFilePath.Name = "dataFilePath";
        this.dataFilePath.ReadOnly = true;
        this.dataFilePath.TextDetached = true;
        this.themeController.SetTheme(this.dataFilePath, "(default)");
        this.dataFilePath.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013;
        this.dataFilePath.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
        // 
        // selectDataFileButton
        // 
        resources.ApplyResources(this.selectDataFileButton, "selectDataFileButton");
        this.selectDataFileButton.Name = "selectDataFileButton";
        this.themeController.SetTheme(this.selectDataFileButton, "(default)");
        this.selectDataFileButton.UseVisualStyleBackColor = true;
        this.selectDataFileButton.Click += new System.EventHandler(this.OnSelectDataFileButtonClick);
        // 
        // selectPathFileButton
        // 
        resources.ApplyResources(this.selectPathFileButton, "selectPathFileButton");
        this.selectPathFileButton.Name = "selectPathFileButton";
        this.themeController.SetTheme(this.selectPathFileButton, "(default)");
        this.selectPathFileButton.UseVisualStyleBackColor = true;
        this.selectPathFileButton.Click += new System.EventHandler(this.OnAddDataFileButtonClick);
        // 
        // pathFilePath
        // 
        resources.ApplyResources(this.pathFilePath, "pathFilePath");
        this.pathFilePath.Name = "pathFilePath";
        this.pathFilePath.ReadOnly = true;
        this.pathFilePath.TextDetached = true;
        this.themeController.SetTheme(this.pathFilePath, "(default)");
        this.pathFilePath.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013;
        this.pathFilePath.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
        // 
        // label3
        // 
        resources.ApplyResources(this.label3, "label3");
        this.label3.Name = "label3";
        this.themeController.SetTheme(this.label3, "(default)");
        // 
        // pathStart
        // 
        resources.ApplyResources(this.pathStart, "pathStart");
        this.pathStart.Name = "pathStart";
        this.themeController.SetTheme(this.pathStart, "(default)");
        // 
        // label9
        // 
        resources.ApplyResources(this.label9, "label9");
        this.label9.Name = "label9";
        this.themeController.SetTheme(this.label9, "(default)");
        // 
        // label7
        // 
        resources.ApplyResources(this.label7, "label7");
        this.label7.Name = "label7";
        this.themeController.SetTheme(this.label7, "(default)");
        // 
        // label2
        // 
        resources.ApplyResources(this.label2, "label2");
        this.label2.Name = "label2";
        this.themeController.SetTheme(this.label2, "(default)");
        // 
        // label13
        // 
        resources.ApplyResources(this.label13, "label13");
        this.label13.Name = "label13";
        this.themeController.SetTheme(this.label13, "(default)");
        // 
        // addRow
        // 
        resources.ApplyResources(this.addRow, "addRow");
        this.addRow.Name = "addRow";
        this.themeController.SetTheme(this.addRow, "(default)");
        this.addRow.UseVisualStyleBackColor = true;
        this.addRow.Click += new System.EventHandler(this.OnOffsetZValueChanged);
        // 
        // offsetZ
        // 
        resources.ApplyResources(this.offsetZ, "offsetZ");
        this.offsetZ.DecimalPlaces = 4;
        this.offsetZ.TextWidth = 72;
        this.offsetZ.MaximumValue = 9999.999;
        this.offsetZ.MinimumValue = -9999.999;
        this.offsetZ.Name = "offsetZ";
        this.themeController.SetTheme(this.offsetZ, "(default)");
        this.offsetZ.UnitText = "";
        this.offsetZ.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
        // 
        // refechaRadioButton
        // 
        this.refechaRadioButton.Checked = true;
        resources.ApplyResources(this.refechaRadioButton, "refechaRadioButton");
        this.refechaRadioButton.Name = "refechaRadioButton";
        this.refechaRadioButton.TabStop = true;
        this.themeController.SetTheme(this.refechaRadioButton, "(default)");
        this.refechaRadioButton.UseVisualStyleBackColor = true;
        // 
        // tdbtRadioButton
        // 
        resources.ApplyResources(this.tdbtRadioButton, "tdbtRadioButton");
        this.tdbtRadioButton.Name = "tdbtRadioButton";
        this.themeController.SetTheme(this.tdbtRadioButton, "(default)");
        this.tdbtRadioButton.UseVisualStyleBackColor = true;
        // 
        // parameterDropDown
        // 
        resources.ApplyResources(this.parameterDropDown, "parameterDropDown");
        this.parameterDropDown.Cursor = System.Windows.Forms.Cursors.Arrow;
        this.parameterDropDown.DropDownFormClassName = "ZalriZo.Parts.DropDownSelectProjectionCode";
        this.parameterDropDown.DropDownStyle = C1.Win.C1Input.DropDownStyle.DropDownList;
        this.parameterDropDown.ImagePadding = new System.Windows.Forms.Padding(0);
        this.parameterDropDown.Name = "parameterDropDown";
        this.themeController.SetTheme(this.parameterDropDown, "(default)");
        this.parameterDropDown.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013;
        this.parameterDropDown.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
        this.parameterDropDown.DropDownClosed += new C1.Win.C1Input.DropDownClosedEventHandler(this.ParameterDropDown_DropDownClosed);
        // 
        // label1
        // 
        resources.ApplyResources(this.label1, "label1");
        this.label1.Name = "label1";
        this.themeController.SetTheme(this.label1, "(default)");
        // 
        // itemsGrid
        // 
        this.itemsGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
        this.itemsGrid.AllowEditing = false;
        this.itemsGrid.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
        this.itemsGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
        resources.ApplyResources(this.itemsGrid, "itemsGrid");
        this.itemsGrid.ExtendLastCol = true;
        this.itemsGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
        this.itemsGrid.Name = "itemsGrid";
        this.itemsGrid.Rows.Count = 0;
        this.itemsGrid.Rows.DefaultSize = 22;
        this.itemsGrid.Rows.Fixed = 0;
        this.itemsGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
        this.itemsGrid.StyleInfo = resources.GetString("itemsGrid.StyleInfo");
        this.themeController.SetTheme(this.itemsGrid, "(default)");
        this.itemsGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ItemsGrid_MouseUp);
        // 
        // itemsEditorLayout
        // 
        resources.ApplyResources(this.itemsEditorLayout, "itemsEditorLayout");
        this.itemsEditorLayout.Controls.Add(this.label11, 0, 2);
        this.itemsEditorLayout.Controls.Add(this.label15, 1, 4);
        this.itemsEditorLayout.Controls.Add(this.label16, 0, 4);
        this.itemsEditorLayout.Controls.Add(this.label13, 0, 0);
        this.itemsEditorLayout.Controls.Add(this.offsetLayout, 1, 0);
        this.itemsEditorLayout.Controls.Add(this.label1, 0, 1);
        this.itemsEditorLayout.Controls.Add(this.parameterDropDown, 1, 1);
        this.itemsEditorLayout.Controls.Add(this.label9, 0, 6);
        this.itemsEditorLayout.Controls.Add(this.pathStart, 1, 5);
        this.itemsEditorLayout.Controls.Add(this.label7, 0, 5);
        this.itemsEditorLayout.Controls.Add(this.pathRecordTimeLayout, 1, 6);
        this.itemsEditorLayout.Controls.Add(this.label4, 0, 3);
        this.itemsEditorLayout.Controls.Add(this.itemsEditor, 1, 3);
        this.itemsEditorLayout.Controls.Add(this.timeZones, 1, 2);
        this.itemsEditorLayout.Name = "itemsEditorLayout";
        this.themeController.SetTheme(this.itemsEditorLayout, "(default)");
        // 
        // label11
        // 
        resources.ApplyResources(this.label11, "label11");
        this.label11.Name = "label11";
        this.themeController.SetTheme(this.label11, "(default)");
        // 
        // label15
        // 
        resources.ApplyResources(this.label15, "label15");
        this.label15.Name = "label15";
        this.themeController.SetTheme(this.label15, "(default)");
        // 
        // label16
        // 
        resources.ApplyResources(this.label16, "label16");
        this.label16.Name = "label16";
        this.themeController.SetTheme(this.label16, "(default)");
        // 
        // offsetLayout
        // 
        this.offsetLayout.Controls.Add(this.tdbtRadioButton);
        this.offsetLayout.Controls.Add(this.refechaRadioButton);
        this.offsetLayout.Controls.Add(this.offsetZ);
        this.offsetLayout.Controls.Add(this.addRow);
        resources.ApplyResources(this.offsetLayout, "offsetLayout");
        this.offsetLayout.Name = "offsetLayout";
        this.themeController.SetTheme(this.offsetLayout, "(default)");
        // 
        // pathRecordTimeLayout
        // 
        this.pathRecordTimeLayout.Controls.Add(this.label3);
        this.pathRecordTimeLayout.Controls.Add(this.findPath);
        resources.ApplyResources(this.pathRecordTimeLayout, "pathRecordTimeLayout");
        this.pathRecordTimeLayout.Name = "pathRecordTimeLayout";
        this.themeController.SetTheme(this.pathRecordTimeLayout, "(default)");
        // 
        // findPath
        // 
        this.findPath.Image = global::ZalriZo.Properties.Resources.giw;
        resources.ApplyResources(this.findPath, "findPath");
        this.findPath.Name = "findPath";
        this.themeController.SetTheme(this.findPath, "(default)");
        this.findPath.UseVisualStyleBackColor = true;
        this.findPath.Click += new System.EventHandler(this.ExportButtonClick);
        // 
        // label4
        // 
        resources.ApplyResources(this.label4, "label4");
        this.label4.Name = "label4";
        this.themeController.SetTheme(this.label4, "(default)");
        // 
        // itemsEditor
        // 
        this.itemsEditor.Controls.Add(this.originCheckButton);
        this.itemsEditor.Controls.Add(this.originX);
        this.itemsEditor.Controls.Add(this.label5);
        this.itemsEditor.Controls.Add(this.originY);
        resources.ApplyResources(this.itemsEditor, "itemsEditor");
        this.itemsEditor.Name = "itemsEditor";
        this.themeController.SetTheme(this.itemsEditor, "(default)");
        // 
        // originCheckButton
        // 
        resources.ApplyResources(this.originCheckButton, "originCheckButton");
        this.originCheckButton.Name = "originCheckButton";
        this.themeController.SetTheme(this.originCheckButton, "(default)");
        this.originCheckButton.UseVisualStyleBackColor = true;
        // 
        // originX
        // 
        resources.ApplyResources(this.originX, "originX");
        this.originX.DecimalPlaces = 2;
        this.originX.TextWidth = 60;
        this.originX.MaximumValue = 9999.999;
        this.originX.MinimumValue = 0D;
        this.originX.Name = "originX";
        this.themeController.SetTheme(this.originX, "(default)");
        this.originX.UnitText = "";
        this.originX.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
        // 
        // label5
        // 
        resources.ApplyResources(this.label5, "label5");
        this.label5.Name = "label5";
        this.themeController.SetTheme(this.label5, "(default)");
        // 
        // originY
        // 
        resources.ApplyResources(this.originY, "originY");
        this.originY.DecimalPlaces = 2;
        this.originY.TextWidth = 60;
        this.originY.MaximumValue = 9999.999;
        this.originY.MinimumValue = 0D;
        this.originY.Name = "originY";
        this.themeController.SetTheme(this.originY, "(default)");
        this.originY.UnitText = "";
        this.originY.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
        // 
        // timeZones
        // 
        this.timeZones.AllowSpinLoop = false;
        resources.ApplyResources(this.timeZones, "timeZones");
        this.timeZones.Cursor = System.Windows.Forms.Cursors.Arrow;
        this.timeZones.DropDownStyle = C1.Win.C1Input.DropDownStyle.DropDownList;
        this.timeZones.ImagePadding = new System.Windows.Forms.Padding(0);
        this.timeZones.ItemsDisplayMember = "";
        this.timeZones.ItemsValueMember = "";
        this.timeZones.Name = "timeZones";
        this.themeController.SetTheme(this.timeZones, "(default)");
        this.timeZones.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013;
        this.timeZones.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
        this.timeZones.SelectedItemChanged += new System.EventHandler(this.TimeZones_SelectedItemChanged);
        // 
        // selectedItemMenu
        // 
        this.selectedItemMenu.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
        this.removeLink});
        this.selectedItemMenu.Name = "selectedItemMenu";
        resources.ApplyResources(this.selectedItemMenu, "selectedItemMenu");
        this.themeController.SetTheme(this.selectedItemMenu, "(default)");
        // 
        // removeLink
        // 
        this.removeLink.Command = this.removeItem;
        // 
        // removeItem
        // 
        this.removeItem.Name = "removeItem";
        resources.ApplyResources(this.removeItem, "removeItem");
        this.removeItem.Click += new C1.Win.C1Command.ClickEventHandler(this.OnRemoveRowClick);
        // 
        // outputPathLabel
        // 
        resources.ApplyResources(this.outputPathLabel, "outputPathLabel");
        this.outputPathLabel.Name = "outputPathLabel";
        this.themeController.SetTheme(this.outputPathLabel, "(default)");
        // 
        // exportDir
        // 
        resources.ApplyResources(this.exportDir, "exportDir");
        this.exportDir.Name = "exportDir";
        this.exportDir.ReadOnly = true;
        this.exportDir.TextDetached = true;
        this.themeController.SetTheme(this.exportDir, "(default)");
        this.exportDir.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013;
        this.exportDir.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
        // 
        // dataFileOpen
        // 
        this.dataFileOpen.DefaultExt = "sqlite";
        resources.ApplyResources(this.dataFileOpen, "dataFileOpen");
        this.dataFileOpen.RestoreDirectory = true;
        // 
        // openItemMultipleDialog
        // 
        this.openItemMultipleDialog.DefaultExt = "sqlite";
        resources.ApplyResources(this.openItemMultipleDialog, "openItemMultipleDialog");
        this.openItemMultipleDialog.Multiselect = true;
        this.openItemMultipleDialog.RestoreDirectory = true;
        // 
        // ct
        // 
        this.ct.Commands.Add(this.selectedItemMenu);
        this.ct.Commands.Add(this.removeItem);
        this.ct.Owner = this;
        // 
        // FileImportDialog
        // 
        this.AcceptButton = this.okButton;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.CancelButton = this.cancelButton;
        this.Controls.Add(this.outputPathLabel);
        this.Controls.Add(this.exportDir);
        this.Controls.Add(this.itemsEditorLayout);
        this.Controls.Add(this.itemsGrid);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.pathFilePath);
        this.Controls.Add(this.selectPathFileButton);
        this.Controls.Add(this.selectDataFileButton);
        this.Controls.Add(this.dataFilePath);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "PelbedorTubeTdotMetadataForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.themeController.SetTheme(this, "(default)");
        ((System.ComponentModel.ISupportInitialize)(this.themeController)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.okButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.dataFilePath)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.selectDataFileButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.selectPathFileButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pathFilePath)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.addRow)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.parameterDropDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.itemsGrid)).EndInit();
        this.itemsEditorLayout.ResumeLayout(false);
        this.itemsEditorLayout.PerformLayout();
        this.offsetLayout.ResumeLayout(false);
        this.offsetLayout.PerformLayout();
        this.pathRecordTimeLayout.ResumeLayout(false);
        this.pathRecordTimeLayout.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.findPath)).EndInit();
        this.itemsEditor.ResumeLayout(false);
        this.itemsEditor.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.timeZones)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.exportDir)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.ct)).EndInit();
        this.ResumeLayout(false);

    }
    #endregion
}
