/*
 * Lets the user view and adjust three mount offsets (X, Y, Z) held in AppState2.Locale through
 * numeric editors, step buttons and toolbar commands. Every change path writes Locale first and
 * then calls DoReset, which bounds the values, writes them back into the editors and raises
 * MountOffsetChanged through AppState2. AppState2 notifications flow the other way: on session
 * load or reset the editors are refreshed from Locale while _suppressValueChanged keeps DoReset
 * from running. A secondary EntryListForm keeps offset triples as rows; rows are appended from the
 * editors, and a picked row is parsed back into Locale. Offsets can also be exported to and
 * imported from a text file of "OffsetX: "-style lines.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ZalriZo.Properties;
using C1.Win.C1Command;

internal partial class ControlPanelForm : ActivationAwareForm
{
    /// <summary>
    /// Secondary list form holding saved offset triples; it is created before InitializeComponent
    /// and shown with this form as owner, and its visibility is mirrored by the Checked state of
    /// c1CommandLink_cloudHeightFilterOffset.
    /// </summary>
    private readonly EntryListForm _cloudHeightFilterOffsetForm;
    /// <summary>
    /// True only while AppAtate2_Notified copies Locale into the editors, so the ValueChanged
    /// events that copying raises cannot reach DoReset's clamping and notification.
    /// </summary>
    private bool _suppressValueChanged;

    private System.ComponentModel.IContainer components;
    private C1.Win.C1Themes.C1ThemeController c1ThemeController;
    private TableLayoutPanel tableLayoutPanel;
    private DecimalEdit c1NumericEdit_cloudHeightFilterOffsetX;
    private DecimalEdit c1NumericEdit_cloudHeightFilterOffsetY;
    private DecimalEdit c1NumericEdit_cloudHeightFilterOffsetZ;
    private IconButton button_xMinusUltra;
    private IconButton button_xMinusCoarse;
    private IconButton button_xMinusFine;
    private IconButton button_xPlusFine;
    private IconButton button_xPlusCoarse;
    private IconButton button_xPlusUltra;
    private IconButton button_yMinusUltra;
    private IconButton button_yMinusCoarse;
    private IconButton button_yMinusFine;
    private IconButton button_yPlusFine;
    private IconButton button_yPlusCoarse;
    private IconButton button_yPlusUltra;
    private IconButton button_zMinusUltra;
    private IconButton button_zMinusCoarse;
    private IconButton button_zMinusFine;
    private IconButton button_zPlusFine;
    private IconButton button_zPlusCoarse;
    private IconButton button_zPlusUltra;
    private Label label_minusUltraCoarse;
    private Label label_minusCoarse;
    private Label label_minusFine;
    private Label label_plusFine;
    private Label label_plusCoarse;
    private Label label_plusUltraCoarse;
    private Label label_x;
    private Label label_y;
    private Label label_z;
    private PanelToolBar c1ToolBar_cloudHeightFilter;
    private C1CommandHolder c1CommandHolder_cloudHeightFilter;
    private C1Command c1Command_cloudHeightFilterUnitUp;
    private C1CommandLink c1CommandLink_unitUp;
    private C1Command c1Command_cloudHeightFilterOffsetReset;
    private C1Command c1Command_cloudBoundingBoxOffsetImport;
    private C1Command c1Command_cloudBoundingBoxOffsetExport;
    private C1CommandLink c1CommandLink_offsetReset;
    private C1CommandLink c1CommandLink_offsetImport;
    private C1CommandLink c1CommandLink_offsetExport;
    private SaveFileDialog saveFileDialog;
    private OpenFileDialog openFileDialog;
    /// <summary>
    /// Despite its name this is a command, not a link; c1CommandLink_offsetList points to it, and
    /// its Checked state is kept in step with the list form's visibility.
    /// </summary>
    private C1Command c1CommandLink_cloudHeightFilterOffset;
    private C1CommandLink c1CommandLink_offsetList;
    private C1Command c1Command_cloudHeightFilterOffsetAdd;
    private C1CommandLink c1CommandLink_offsetAdd;
    private C1Command c1Command_hidePanel;
    private C1Command c1Command_panelAction;
    private C1CommandMenu c1CommandMenu_panel;
    private C1CommandLink c1CommandLink_menuHidePanel;
    private C1CommandLink c1CommandLink_menuPanelAction;
    private C1CommandLink c1CommandLink_hidePanel;

    /// <summary>
    /// Raised when the user tries to close the window; the close itself is cancelled, so the owner
    /// decides what to do.
    /// </summary>
    internal event EventHandler CloseRequested;

    internal ControlPanelForm()
    {
        _cloudHeightFilterOffsetForm = new EntryListForm();
        InitializeComponent();
        // Must run after InitializeComponent, since both calls write to controls it creates; the
        // initial enable state comes from the current Locale mode.
        UpdateCommandsForMode(AppState2.Locale.State);
        InitializeStepsOffset();
        _cloudHeightFilterOffsetForm.CloseRequested += _cloudHeightFilterOffsetForm_CloseRequested;
        _cloudHeightFilterOffsetForm.RowPicked += _cloudHeightFilterOffsetForm_RowPicked;
        AppState2.Notified += AppState2_Notified;
    }

    /// <summary>
    /// Goes through the same handler the hide command uses, with null sender and arguments.
    /// </summary>
    internal void RequestHide()
    {
        c1Command_hidePanel_Click(null, null);
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        switch (e.CloseReason)
        {
            // User closes are cancelled and turned into notifications, so the form object survives
            // and can be shown again; any other close reason proceeds normally.
            case CloseReason.UserClosing:
                e.Cancel = true;
                AppState2.RaiseNotified(this, AppEvent.ControlPanelClosed, null);
                CloseRequested?.Invoke(this, EventArgs.Empty);
                break;
        }

        base.OnFormClosing(e);
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
        base.OnVisibleChanged(e);
        // Hiding the panel also hides the list form and clears its toggle, so the two never drift
        // apart.
        if (!Visible)
        {
            _cloudHeightFilterOffsetForm.Hide();
            c1CommandLink_cloudHeightFilterOffset.Checked = false;
        }
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // Only a bare Enter matches here; it moves focus to the next control like Tab, which also
        // commits an editor's text, and returning true stops further handling of the key.
        if (keyData == Keys.Enter)
        {
            ProcessTabKey(!((keyData & Keys.Shift) == Keys.Shift));
            return true;
        }
        return base.ProcessCmdKey(ref msg, keyData);
    }

    private void AppState2_Notified(object sender, ValueChangedEventArgs e)
    {
        switch (e.Source)
        {
            case AppEvent.SessionLoaded:
            case AppEvent.SessionReset:
                // Writing the editors raises their ValueChanged handlers; with the flag set, any
                // DoReset they reach returns at once, so no clamping or MountOffsetChanged is
                // raised for values that came from the loaded session.
                _suppressValueChanged = true;
                c1NumericEdit_cloudHeightFilterOffsetX.DoubleValue = AppState2.Locale.MountOffsetX;
                c1NumericEdit_cloudHeightFilterOffsetY.DoubleValue = AppState2.Locale.MountOffsetY;
                c1NumericEdit_cloudHeightFilterOffsetZ.DoubleValue = AppState2.Locale.MountOffsetZ;
                _suppressValueChanged = false;
                // The list rows and command states are refreshed after the offsets, so the whole
                // panel matches the newly loaded or reset session.
                _cloudHeightFilterOffsetForm.LoadRows();
                UpdateCommandsForMode(AppState2.Locale.State);
                break;
            case AppEvent.EditingEnabled:
                UpdateCommandsForMode(EditMode.Editing);
                break;
        }
    }

    private void _cloudHeightFilterOffsetForm_CloseRequested(object sender, EventArgs e)
    {
        Focus();
        _cloudHeightFilterOffsetForm.Hide();
        c1CommandLink_cloudHeightFilterOffset.Checked = false;
    }

    private void _cloudHeightFilterOffsetForm_RowPicked(object sender, DataEventArgs<string[]> e)
    {
        var list = e.Data;
        // Cells are parsed with the invariant culture, matching how AppendRow cells are written; a
        // row with fewer than three cells or a malformed number throws here before any offset
        // changes.
        var num = double.Parse(list[0], CultureInfo.InvariantCulture);
        AppState2.Locale.MountOffsetX = num;
        AppState2.Locale.MountOffsetY = double.Parse(list[1], CultureInfo.InvariantCulture);
        AppState2.Locale.MountOffsetZ = double.Parse(list[2], CultureInfo.InvariantCulture);
        // DoReset then bounds the picked values, shows them in the editors and announces the
        // change.
        DoReset();
    }

    private void c1Command_cloudHeightFilterUnitUp_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
    {
        using (ThresholdDialog thresholdDialog = new ThresholdDialog())
        {
            if (thresholdDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The step labels are rebuilt only when the dialog returns OK, so they show
                // whatever step sizes the session holds afterwards.
                InitializeStepsOffset();
            }
        }
    }

    private void c1Command_cloudHeightFilterOffsetReset_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
    {
        AppState2.Locale.MountOffsetX = 0.0;
        AppState2.Locale.MountOffsetY = 0.0;
        AppState2.Locale.MountOffsetZ = 0.0;
        DoReset();
    }

    private void c1Command_cloudBoundingBoxOffsetImport_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
    {
        var dialogResult = openFileDialog.ShowDialog();
        if (dialogResult != DialogResult.OK)
        {
            return;
        }
        // Lines are checked one by one for each marker, so marker order is free and a later line
        // for the same axis overrides an earlier one; axes with no line keep their current value.
        var array = File.ReadAllLines(openFileDialog.FileName);
        foreach (var line in array)
        {
            if (line.IndexOf("OffsetX: ", StringComparison.Ordinal) >= 0)
            {
                // Replace deletes every occurrence of the marker, then GetoffsetX trims and
                // parses; "OffsetX: 1.2500" gives 1.25, while text left before the marker makes
                // the parse fail and the offset becomes 0.0.
                AppState2.Locale.MountOffsetX = GetoffsetX(line.Replace("OffsetX: ", string.Empty));
            }
            if (line.IndexOf("OffsetY: ", StringComparison.Ordinal) >= 0)
            {
                AppState2.Locale.MountOffsetY = GetoffsetX(line.Replace("OffsetY: ", string.Empty));
            }
            if (line.IndexOf("OffsetZ: ", StringComparison.Ordinal) >= 0)
            {
                AppState2.Locale.MountOffsetZ = GetoffsetX(line.Replace("OffsetZ: ", string.Empty));
            }
        }
        DoReset();
    }

    private void c1Command_cloudBoundingBoxOffsetExport_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
    {
        // One timestamp feeds both the file name and the "Callware Time" line, so the two always
        // agree.
        var now = DateTime.Now;
        saveFileDialog.FileName = $"PELBEDOR_CloudHeightFilter_{TextFormatter.FormatDateTime(now, "yyyyMMdd_HHmmss")}.log";
        saveFileDialog.Filter = Resources.TEXT_FILES_LOG_FILTER;
        if (saveFileDialog.ShowDialog() != DialogResult.OK)
        {
            return;
        }
        var stringBuilder = new StringBuilder();
        stringBuilder.AppendLine();
        stringBuilder.AppendLine("Cloud Height Filter Offset -");
        stringBuilder.AppendLine("Callware Time: " + TextFormatter.FormatDateTime(now, "yyyyMMdd_HHmmss"));
        // Values are written as the editors' displayed text, which GetoffsetX later reads back
        // with the current culture; lines go Z, Y, X, which import accepts because it matches by
        // marker.
        stringBuilder.AppendLine("OffsetZ: " + c1NumericEdit_cloudHeightFilterOffsetZ.Text);
        stringBuilder.AppendLine("OffsetY: " + c1NumericEdit_cloudHeightFilterOffsetY.Text);
        stringBuilder.AppendLine("OffsetX: " + c1NumericEdit_cloudHeightFilterOffsetX.Text);
        File.WriteAllText(saveFileDialog.FileName, stringBuilder.ToString());
    }

    private void c1Command_cloudHeightFilterOffsetAdd_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
    {
        if (!_cloudHeightFilterOffsetForm.Visible)
        {
            _cloudHeightFilterOffsetForm.Show(this);
            c1CommandLink_cloudHeightFilterOffset.Checked = true;
        }
        // Tabbing forward and back commits any text still being typed in an editor. Without it,
        // the row would be built from a value that has not yet been applied. Cells are written as
        // invariant-culture text, which is how picked rows are parsed.
        ProcessTabKey(true);
        ProcessTabKey(false);
        // Formats with as many decimals as the editor's Digits; with Digits 4 a value of 1.5
        // becomes "1.5000".
        string Cell(DecimalEdit edit) => edit.DoubleValue.ToString("F" + edit.Digits, CultureInfo.InvariantCulture);
        _cloudHeightFilterOffsetForm.AppendRow(Cell(c1NumericEdit_cloudHeightFilterOffsetX),
            Cell(c1NumericEdit_cloudHeightFilterOffsetY), Cell(c1NumericEdit_cloudHeightFilterOffsetZ));
    }

    private void c1CommandLink_cloudHeightFilterOffset_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
    {
        if (_cloudHeightFilterOffsetForm.Visible)
        {
            // Focus returns to this form before the list form is hidden.
            Focus();
            _cloudHeightFilterOffsetForm.Hide();
            c1CommandLink_cloudHeightFilterOffset.Checked = false;
            return;
        }
        _cloudHeightFilterOffsetForm.Show(this);
        c1CommandLink_cloudHeightFilterOffset.Checked = true;
    }

    private void c1Command_panelAction_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
    {
        AppState2.RaiseNotified(this, AppEvent.ControlPanelAction, null);
    }

    private void c1NumericEdit_cloudHeightFilterOffsetX_ValueChanged(object sender, EventArgs e)
    {
        var value = c1NumericEdit_cloudHeightFilterOffsetX.DoubleValue;
        // Skipping equal values stops a loop: when DoReset writes a bounded value back into the
        // editor, this handler fires again, finds it equal to Locale and returns. For example,
        // typing 12 stores 12, DoReset passes it through RestrictValue with bounds -10 and 10, and
        // if 10 comes back the second event sees 10 equal to 10.
        if (value == AppState2.Locale.MountOffsetX)
        {
            return;
        }
        AppState2.Locale.MountOffsetX = value;
        DoReset();
    }

    private void c1NumericEdit_cloudHeightFilterOffsetY_ValueChanged(object sender, EventArgs e)
    {
        var value = c1NumericEdit_cloudHeightFilterOffsetY.DoubleValue;
        if (value == AppState2.Locale.MountOffsetY)
        {
            return;
        }
        AppState2.Locale.MountOffsetY = value;
        DoReset();
    }

    private void c1NumericEdit_cloudHeightFilterOffsetZ_ValueChanged(object sender, EventArgs e)
    {
        var value = c1NumericEdit_cloudHeightFilterOffsetZ.DoubleValue;
        if (value == AppState2.Locale.MountOffsetZ)
        {
            return;
        }
        AppState2.Locale.MountOffsetZ = value;
        DoReset();
    }

    /// <summary>
    /// The twelve step handlers below all follow one pattern: the FinePlus handlers subtract and
    /// the FineMinus handlers add, with 1x, 10x and 100x using StepFine, StepCoarse and
    /// StepUltraCoarse. InitializeComponent wires each Minus button to a subtracting handler; with
    /// StepFine at 0.01, an X offset of 0.5 becomes 0.49, then DoReset bounds and publishes it.
    /// </summary>
    private void c1Command_cloudBoundingBoxX0_FinePlus1x_Click(object sender, EventArgs e)
    {
        AppState2.Locale.MountOffsetX -= AppState2.Session.StepFine;
        DoReset();
    }

    private void c1Command_cloudBoundingBoxX0_FinePlus10x_Click(object sender, EventArgs e)
    {
        AppState2.Locale.MountOffsetX -= AppState2.Session.StepCoarse;
        DoReset();
    }

    private void c1Command_cloudBoundingBoxX0_FinePlus100x_Click(object sender, EventArgs e)
    {
        AppState2.Locale.MountOffsetX -= AppState2.Session.StepUltraCoarse;
        DoReset();
    }

    private void c1Command_cloudBoundingBoxX0_FineMinus1x_Click(object sender, EventArgs e)
    {
        AppState2.Locale.MountOffsetX += AppState2.Session.StepFine;
        DoReset();
    }

    private void c1Command_cloudBoundingBoxX0_FineMinus10x_Click(object sender, EventArgs e)
    {
        AppState2.Locale.MountOffsetX += AppState2.Session.StepCoarse;
        DoReset();
    }

    private void c1Command_cloudBoundingBoxX0_FineMinus100x_Click(object sender, EventArgs e)
    {
        AppState2.Locale.MountOffsetX += AppState2.Session.StepUltraCoarse;
        DoReset();
    }

    private void c1Command_cloudBoundingBoxY0_FinePlus1x_Click(object sender, EventArgs e)
    {
        AppState2.Locale.MountOffsetY -= AppState2.Session.StepFine;
        DoReset();
    }

    private void c1Command_cloudBoundingBoxY0_FinePlus10x_Click(object sender, EventArgs e)
    {
        AppState2.Locale.MountOffsetY -= AppState2.Session.StepCoarse;
        DoReset();
    }

    private void c1Command_cloudBoundingBoxY0_FinePlus100x_Click(object sender, EventArgs e)
    {
        AppState2.Locale.MountOffsetY -= AppState2.Session.StepUltraCoarse;
        DoReset();
    }

    private void c1Command_cloudBoundingBoxY0_FineMinus1x_Click(object sender, EventArgs e)
    {
        AppState2.Locale.MountOffsetY += AppState2.Session.StepFine;
        DoReset();
    }

    private void c1Command_cloudBoundingBoxY0_FineMinus10x_Click(object sender, EventArgs e)
    {
        AppState2.Locale.MountOffsetY += AppState2.Session.StepCoarse;
        DoReset();
    }

    private void c1Command_cloudBoundingBoxY0_FineMinus100x_Click(object sender, EventArgs e)
    {
        AppState2.Locale.MountOffsetY += AppState2.Session.StepUltraCoarse;
        DoReset();
    }

    private void c1Command_cloudBoundingBoxZ0_FinePlus1x_Click(object sender, EventArgs e)
    {
        AppState2.Locale.MountOffsetZ -= AppState2.Session.StepFine;
        DoReset();
    }

    private void c1Command_cloudBoundingBoxZ0_FinePlus10x_Click(object sender, EventArgs e)
    {
        AppState2.Locale.MountOffsetZ -= AppState2.Session.StepCoarse;
        DoReset();
    }

    private void c1Command_cloudBoundingBoxZ0_FinePlus100x_Click(object sender, EventArgs e)
    {
        AppState2.Locale.MountOffsetZ -= AppState2.Session.StepUltraCoarse;
        DoReset();
    }

    private void c1Command_cloudBoundingBoxZ0_FineMinus1x_Click(object sender, EventArgs e)
    {
        AppState2.Locale.MountOffsetZ += AppState2.Session.StepFine;
        DoReset();
    }

    private void c1Command_cloudBoundingBoxZ0_FineMinus10x_Click(object sender, EventArgs e)
    {
        AppState2.Locale.MountOffsetZ += AppState2.Session.StepCoarse;
        DoReset();
    }

    private void c1Command_cloudBoundingBoxZ0_FineMinus100x_Click(object sender, EventArgs e)
    {
        AppState2.Locale.MountOffsetZ += AppState2.Session.StepUltraCoarse;
        DoReset();
    }

    private void UpdateCommandsForMode(EditMode mode)
    {
        // Relies on EditMode's ordering: Editing and every later value enable the commands. Only
        // the hide, panel action and panel menu commands are affected; the other toolbar commands
        // stay usable in every mode.
        var enabled = mode >= EditMode.Editing;
        c1Command_hidePanel.Enabled = c1Command_panelAction.Enabled = enabled;
        c1CommandMenu_panel.Enabled = enabled;
        if (!enabled)
        {
            // While disabled, all three show the same tooltip telling the user editing is
            // required; once enabled, each tooltip reverts to the command's own text.
            c1Command_hidePanel.ToolTipText = c1Command_panelAction.ToolTipText = c1CommandMenu_panel.ToolTipText = Resources.TOOLTIP_EDITING_REQUIRED;
            return;
        }
        c1CommandMenu_panel.ToolTipText = c1CommandMenu_panel.Text;
        c1Command_hidePanel.ToolTipText = c1Command_hidePanel.Text;
        c1Command_panelAction.ToolTipText = c1Command_panelAction.Text;
    }

    private void InitializeStepsOffset()
    {
        // The minus and plus labels of a column share one text, since both directions move by the
        // same step size.
        label_minusFine.Text = label_plusFine.Text = TextFormatter.FormatLength(AppState2.Session.StepFine);
        label_minusCoarse.Text = label_plusCoarse.Text = TextFormatter.FormatLength(AppState2.Session.StepCoarse);
        label_minusUltraCoarse.Text = label_plusUltraCoarse.Text = TextFormatter.FormatLength(AppState2.Session.StepUltraCoarse);
    }

    /// <summary>
    /// Single commit point for offset changes: callers write Locale first and then call this to
    /// bound, display and announce the values.
    /// </summary>
    private void DoReset()
    {
        if (_suppressValueChanged)
        {
            return;
        }
        var session = AppState2.Locale;
        // All three axes are passed through RestrictValue with bounds -10.0 and 10.0 before they
        // are shown or announced.
        session.MountOffsetX = PanelToolBar.RestrictValue(session.MountOffsetX, -10.0, 10.0);
        session.MountOffsetY = PanelToolBar.RestrictValue(session.MountOffsetY, -10.0, 10.0);
        session.MountOffsetZ = PanelToolBar.RestrictValue(session.MountOffsetZ, -10.0, 10.0);
        // Writing the editors raises their ValueChanged handlers, which return early because the
        // values now equal Locale.
        c1NumericEdit_cloudHeightFilterOffsetX.DoubleValue = session.MountOffsetX;
        c1NumericEdit_cloudHeightFilterOffsetY.DoubleValue = session.MountOffsetY;
        c1NumericEdit_cloudHeightFilterOffsetZ.DoubleValue = session.MountOffsetZ;
        AppState2.RaiseNotified(this, AppEvent.MountOffsetChanged, null);
    }

    /// <summary>
    /// Shared by all three axes during import; it uses the current culture, and empty or
    /// unparseable text yields 0.0 rather than an error.
    /// </summary>
    private static double GetoffsetX(string value)
    {
        double result;
        return double.TryParse(value.Trim(), out result) ? result : 0.0;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds an 8-column, 4-row grid: row 0 holds the step-size labels, rows 1 to 3 hold X, Y and
    /// Z, column 0 the axis labels, columns 1 to 3 the decreasing buttons from ultra to fine,
    /// column 4 the editor, and columns 5 to 7 the increasing buttons from fine to ultra. The
    /// toolbar docks at the top with seven links, and the table is brought to the front so its fill
    /// docking takes the rest. The form is a fixed, topmost tool window that sizes itself to its
    /// content.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlPanelForm));
        c1ThemeController = new C1.Win.C1Themes.C1ThemeController();
        tableLayoutPanel = new TableLayoutPanel();
        c1NumericEdit_cloudHeightFilterOffsetZ = new DecimalEdit();
        c1NumericEdit_cloudHeightFilterOffsetY = new DecimalEdit();
        c1NumericEdit_cloudHeightFilterOffsetX = new DecimalEdit();
        label_minusUltraCoarse = new Label();
        label_minusCoarse = new Label();
        button_xMinusUltra = new IconButton();
        button_zPlusUltra = new IconButton();
        button_zMinusFine = new IconButton();
        button_zPlusCoarse = new IconButton();
        button_zMinusCoarse = new IconButton();
        button_zPlusFine = new IconButton();
        button_zMinusUltra = new IconButton();
        button_xMinusCoarse = new IconButton();
        button_yMinusUltra = new IconButton();
        button_yMinusCoarse = new IconButton();
        button_yMinusFine = new IconButton();
        button_yPlusUltra = new IconButton();
        button_xMinusFine = new IconButton();
        button_yPlusCoarse = new IconButton();
        button_xPlusFine = new IconButton();
        button_yPlusFine = new IconButton();
        button_xPlusCoarse = new IconButton();
        button_xPlusUltra = new IconButton();
        label_minusFine = new Label();
        label_plusFine = new Label();
        label_plusCoarse = new Label();
        label_plusUltraCoarse = new Label();
        label_x = new Label();
        label_y = new Label();
        label_z = new Label();
        c1CommandMenu_panel = new C1CommandMenu();
        c1CommandLink_menuHidePanel = new C1CommandLink();
        c1Command_hidePanel = new C1Command();
        c1CommandLink_menuPanelAction = new C1CommandLink();
        c1Command_panelAction = new C1Command();
        c1ToolBar_cloudHeightFilter = new PanelToolBar();
        c1CommandHolder_cloudHeightFilter = new C1CommandHolder();
        c1Command_cloudHeightFilterUnitUp = new C1Command();
        c1Command_cloudHeightFilterOffsetReset = new C1Command();
        c1Command_cloudBoundingBoxOffsetImport = new C1Command();
        c1Command_cloudBoundingBoxOffsetExport = new C1Command();
        c1CommandLink_cloudHeightFilterOffset = new C1Command();
        c1Command_cloudHeightFilterOffsetAdd = new C1Command();
        c1CommandLink_unitUp = new C1CommandLink();
        c1CommandLink_offsetReset = new C1CommandLink();
        c1CommandLink_offsetImport = new C1CommandLink();
        c1CommandLink_offsetExport = new C1CommandLink();
        c1CommandLink_offsetAdd = new C1CommandLink();
        c1CommandLink_offsetList = new C1CommandLink();
        c1CommandLink_hidePanel = new C1CommandLink();
        saveFileDialog = new SaveFileDialog();
        openFileDialog = new OpenFileDialog();
        ((System.ComponentModel.ISupportInitialize)c1ThemeController).BeginInit();
        tableLayoutPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)c1NumericEdit_cloudHeightFilterOffsetZ).BeginInit();
        ((System.ComponentModel.ISupportInitialize)c1NumericEdit_cloudHeightFilterOffsetY).BeginInit();
        ((System.ComponentModel.ISupportInitialize)c1NumericEdit_cloudHeightFilterOffsetX).BeginInit();
        ((System.ComponentModel.ISupportInitialize)button_xMinusUltra).BeginInit();
        ((System.ComponentModel.ISupportInitialize)button_zPlusUltra).BeginInit();
        ((System.ComponentModel.ISupportInitialize)button_zMinusFine).BeginInit();
        ((System.ComponentModel.ISupportInitialize)button_zPlusCoarse).BeginInit();
        ((System.ComponentModel.ISupportInitialize)button_zMinusCoarse).BeginInit();
        ((System.ComponentModel.ISupportInitialize)button_zPlusFine).BeginInit();
        ((System.ComponentModel.ISupportInitialize)button_zMinusUltra).BeginInit();
        ((System.ComponentModel.ISupportInitialize)button_xMinusCoarse).BeginInit();
        ((System.ComponentModel.ISupportInitialize)button_yMinusUltra).BeginInit();
        ((System.ComponentModel.ISupportInitialize)button_yMinusCoarse).BeginInit();
        ((System.ComponentModel.ISupportInitialize)button_yMinusFine).BeginInit();
        ((System.ComponentModel.ISupportInitialize)button_yPlusUltra).BeginInit();
        ((System.ComponentModel.ISupportInitialize)button_xMinusFine).BeginInit();
        ((System.ComponentModel.ISupportInitialize)button_yPlusCoarse).BeginInit();
        ((System.ComponentModel.ISupportInitialize)button_xPlusFine).BeginInit();
        ((System.ComponentModel.ISupportInitialize)button_yPlusFine).BeginInit();
        ((System.ComponentModel.ISupportInitialize)button_xPlusCoarse).BeginInit();
        ((System.ComponentModel.ISupportInitialize)button_xPlusUltra).BeginInit();
        ((System.ComponentModel.ISupportInitialize)c1CommandHolder_cloudHeightFilter).BeginInit();
        SuspendLayout();

        resources.ApplyResources(tableLayoutPanel, ResourceStrings.Get(39102));
        tableLayoutPanel.Controls.Add(c1NumericEdit_cloudHeightFilterOffsetZ, 4, 3);
        tableLayoutPanel.Controls.Add(c1NumericEdit_cloudHeightFilterOffsetY, 4, 2);
        tableLayoutPanel.Controls.Add(c1NumericEdit_cloudHeightFilterOffsetX, 4, 1);
        tableLayoutPanel.Controls.Add(label_minusUltraCoarse, 1, 0);
        tableLayoutPanel.Controls.Add(label_minusCoarse, 2, 0);
        tableLayoutPanel.Controls.Add(button_xMinusUltra, 1, 1);
        tableLayoutPanel.Controls.Add(button_zPlusUltra, 7, 3);
        tableLayoutPanel.Controls.Add(button_zMinusFine, 3, 3);
        tableLayoutPanel.Controls.Add(button_zPlusCoarse, 6, 3);
        tableLayoutPanel.Controls.Add(button_zMinusCoarse, 2, 3);
        tableLayoutPanel.Controls.Add(button_zPlusFine, 5, 3);
        tableLayoutPanel.Controls.Add(button_zMinusUltra, 1, 3);
        tableLayoutPanel.Controls.Add(button_xMinusCoarse, 2, 1);
        tableLayoutPanel.Controls.Add(button_yMinusUltra, 1, 2);
        tableLayoutPanel.Controls.Add(button_yMinusCoarse, 2, 2);
        tableLayoutPanel.Controls.Add(button_yMinusFine, 3, 2);
        tableLayoutPanel.Controls.Add(button_yPlusUltra, 7, 2);
        tableLayoutPanel.Controls.Add(button_xMinusFine, 3, 1);
        tableLayoutPanel.Controls.Add(button_yPlusCoarse, 6, 2);
        tableLayoutPanel.Controls.Add(button_xPlusFine, 5, 1);
        tableLayoutPanel.Controls.Add(button_yPlusFine, 5, 2);
        tableLayoutPanel.Controls.Add(button_xPlusCoarse, 6, 1);
        tableLayoutPanel.Controls.Add(button_xPlusUltra, 7, 1);
        tableLayoutPanel.Controls.Add(label_minusFine, 3, 0);
        tableLayoutPanel.Controls.Add(label_plusFine, 5, 0);
        tableLayoutPanel.Controls.Add(label_plusCoarse, 6, 0);
        tableLayoutPanel.Controls.Add(label_plusUltraCoarse, 7, 0);
        tableLayoutPanel.Controls.Add(label_x, 0, 1);
        tableLayoutPanel.Controls.Add(label_y, 0, 2);
        tableLayoutPanel.Controls.Add(label_z, 0, 3);
        tableLayoutPanel.Name = ResourceStrings.Get(39102);
        tableLayoutPanel.ColumnCount = 8;
        tableLayoutPanel.RowCount = 4;
        tableLayoutPanel.AutoSize = true;
        tableLayoutPanel.Dock = DockStyle.Fill;
        c1ThemeController.SetTheme(tableLayoutPanel, ResourceStrings.Get(33035));

        resources.ApplyResources(c1NumericEdit_cloudHeightFilterOffsetZ, ResourceStrings.Get(43046));
        c1NumericEdit_cloudHeightFilterOffsetZ.Calculator.BackColor = Color.FromArgb(227, 239, 255);
        c1NumericEdit_cloudHeightFilterOffsetZ.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
        c1NumericEdit_cloudHeightFilterOffsetZ.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
        c1NumericEdit_cloudHeightFilterOffsetZ.Precision = 4;
        c1NumericEdit_cloudHeightFilterOffsetZ.NumberDisplayFormat.FormatType = (C1.Win.C1Input.FormatTypeEnum)resources.GetObject(ResourceStrings.Get(43070));
        c1NumericEdit_cloudHeightFilterOffsetZ.NumberDisplayFormat.Inherit = (C1.Win.C1Input.FormatInfoInheritFlags)resources.GetObject(ResourceStrings.Get(43039));
        c1NumericEdit_cloudHeightFilterOffsetZ.NumberEditFormat.FormatType = (C1.Win.C1Input.FormatTypeEnum)resources.GetObject(ResourceStrings.Get(44001));
        c1NumericEdit_cloudHeightFilterOffsetZ.NumberEditFormat.Inherit = (C1.Win.C1Input.FormatInfoInheritFlags)resources.GetObject(ResourceStrings.Get(43971));
        c1NumericEdit_cloudHeightFilterOffsetZ.ErrorInfo.ErrorAction = C1.Win.C1Input.ErrorActionEnum.SetValueOnError;
        c1NumericEdit_cloudHeightFilterOffsetZ.ErrorInfo.ShowErrorMessage = (bool)resources.GetObject(ResourceStrings.Get(43942));
        c1NumericEdit_cloudHeightFilterOffsetZ.ImagePadding = new Padding(0);
        c1NumericEdit_cloudHeightFilterOffsetZ.Name = ResourceStrings.Get(43046);
        c1NumericEdit_cloudHeightFilterOffsetZ.PostValidation.Validation = (C1.Win.C1Input.PostValidationTypeEnum)resources.GetObject(ResourceStrings.Get(43909));
        c1ThemeController.SetTheme(c1NumericEdit_cloudHeightFilterOffsetZ, ResourceStrings.Get(33035));
        c1NumericEdit_cloudHeightFilterOffsetZ.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
        c1NumericEdit_cloudHeightFilterOffsetZ.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
        c1NumericEdit_cloudHeightFilterOffsetZ.ValueChanged += c1NumericEdit_cloudHeightFilterOffsetZ_ValueChanged;

        resources.ApplyResources(c1NumericEdit_cloudHeightFilterOffsetY, ResourceStrings.Get(43875));
        c1NumericEdit_cloudHeightFilterOffsetY.Calculator.BackColor = Color.FromArgb(227, 239, 255);
        c1NumericEdit_cloudHeightFilterOffsetY.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
        c1NumericEdit_cloudHeightFilterOffsetY.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
        c1NumericEdit_cloudHeightFilterOffsetY.Precision = 4;
        c1NumericEdit_cloudHeightFilterOffsetY.NumberDisplayFormat.FormatType = (C1.Win.C1Input.FormatTypeEnum)resources.GetObject(ResourceStrings.Get(43897));
        c1NumericEdit_cloudHeightFilterOffsetY.NumberDisplayFormat.Inherit = (C1.Win.C1Input.FormatInfoInheritFlags)resources.GetObject(ResourceStrings.Get(43860));
        c1NumericEdit_cloudHeightFilterOffsetY.NumberEditFormat.FormatType = (C1.Win.C1Input.FormatTypeEnum)resources.GetObject(ResourceStrings.Get(43828));
        c1NumericEdit_cloudHeightFilterOffsetY.NumberEditFormat.Inherit = (C1.Win.C1Input.FormatInfoInheritFlags)resources.GetObject(ResourceStrings.Get(43796));
        c1NumericEdit_cloudHeightFilterOffsetY.ErrorInfo.ErrorAction = C1.Win.C1Input.ErrorActionEnum.SetValueOnError;
        c1NumericEdit_cloudHeightFilterOffsetY.ErrorInfo.ShowErrorMessage = (bool)resources.GetObject(ResourceStrings.Get(43769));
        c1NumericEdit_cloudHeightFilterOffsetY.ImagePadding = new Padding(0);
        c1NumericEdit_cloudHeightFilterOffsetY.Name = ResourceStrings.Get(43875);
        c1NumericEdit_cloudHeightFilterOffsetY.PostValidation.Validation = (C1.Win.C1Input.PostValidationTypeEnum)resources.GetObject(ResourceStrings.Get(43730));
        c1ThemeController.SetTheme(c1NumericEdit_cloudHeightFilterOffsetY, ResourceStrings.Get(33035));
        c1NumericEdit_cloudHeightFilterOffsetY.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
        c1NumericEdit_cloudHeightFilterOffsetY.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
        c1NumericEdit_cloudHeightFilterOffsetY.ValueChanged += c1NumericEdit_cloudHeightFilterOffsetY_ValueChanged;

        resources.ApplyResources(c1NumericEdit_cloudHeightFilterOffsetX, ResourceStrings.Get(43662));
        c1NumericEdit_cloudHeightFilterOffsetX.Calculator.BackColor = Color.FromArgb(227, 239, 255);
        c1NumericEdit_cloudHeightFilterOffsetX.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
        c1NumericEdit_cloudHeightFilterOffsetX.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
        c1NumericEdit_cloudHeightFilterOffsetX.Precision = 4;
        c1NumericEdit_cloudHeightFilterOffsetX.NumberDisplayFormat.FormatType = (C1.Win.C1Input.FormatTypeEnum)resources.GetObject(ResourceStrings.Get(43655));
        c1NumericEdit_cloudHeightFilterOffsetX.NumberDisplayFormat.Inherit = (C1.Win.C1Input.FormatInfoInheritFlags)resources.GetObject(ResourceStrings.Get(43621));
        c1NumericEdit_cloudHeightFilterOffsetX.NumberEditFormat.FormatType = (C1.Win.C1Input.FormatTypeEnum)resources.GetObject(ResourceStrings.Get(43588));
        c1NumericEdit_cloudHeightFilterOffsetX.NumberEditFormat.Inherit = (C1.Win.C1Input.FormatInfoInheritFlags)resources.GetObject(ResourceStrings.Get(43559));
        c1NumericEdit_cloudHeightFilterOffsetX.ErrorInfo.ErrorAction = C1.Win.C1Input.ErrorActionEnum.SetValueOnError;
        c1NumericEdit_cloudHeightFilterOffsetX.ErrorInfo.ShowErrorMessage = (bool)resources.GetObject(ResourceStrings.Get(43531));
        c1NumericEdit_cloudHeightFilterOffsetX.ImagePadding = new Padding(0);
        c1NumericEdit_cloudHeightFilterOffsetX.Name = ResourceStrings.Get(43662);
        c1NumericEdit_cloudHeightFilterOffsetX.PostValidation.Validation = (C1.Win.C1Input.PostValidationTypeEnum)resources.GetObject(ResourceStrings.Get(42471));
        c1ThemeController.SetTheme(c1NumericEdit_cloudHeightFilterOffsetX, ResourceStrings.Get(33035));
        c1NumericEdit_cloudHeightFilterOffsetX.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
        c1NumericEdit_cloudHeightFilterOffsetX.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
        c1NumericEdit_cloudHeightFilterOffsetX.ValueChanged += c1NumericEdit_cloudHeightFilterOffsetX_ValueChanged;

        resources.ApplyResources(label_minusUltraCoarse, ResourceStrings.Get(42434));
        label_minusUltraCoarse.Name = ResourceStrings.Get(42434);
        c1ThemeController.SetTheme(label_minusUltraCoarse, ResourceStrings.Get(33035));
        resources.ApplyResources(label_minusCoarse, ResourceStrings.Get(42458));
        label_minusCoarse.Name = ResourceStrings.Get(42458);
        c1ThemeController.SetTheme(label_minusCoarse, ResourceStrings.Get(33035));

        resources.ApplyResources(button_xMinusUltra, ResourceStrings.Get(42450));
        button_xMinusUltra.Name = ResourceStrings.Get(42450);
        c1ThemeController.SetTheme(button_xMinusUltra, ResourceStrings.Get(33035));
        button_xMinusUltra.UseVisualStyleBackColor = true;
        button_xMinusUltra.Click += c1Command_cloudBoundingBoxX0_FinePlus100x_Click;
        resources.ApplyResources(button_zPlusUltra, ResourceStrings.Get(42407));
        button_zPlusUltra.Name = ResourceStrings.Get(42407);
        c1ThemeController.SetTheme(button_zPlusUltra, ResourceStrings.Get(33035));
        button_zPlusUltra.UseVisualStyleBackColor = true;
        button_zPlusUltra.Click += c1Command_cloudBoundingBoxZ0_FineMinus100x_Click;
        resources.ApplyResources(button_zMinusFine, ResourceStrings.Get(42427));
        button_zMinusFine.Name = ResourceStrings.Get(42427);
        c1ThemeController.SetTheme(button_zMinusFine, ResourceStrings.Get(33035));
        button_zMinusFine.UseVisualStyleBackColor = true;
        button_zMinusFine.Click += c1Command_cloudBoundingBoxZ0_FinePlus1x_Click;
        resources.ApplyResources(button_zPlusCoarse, ResourceStrings.Get(42383));
        button_zPlusCoarse.Name = ResourceStrings.Get(42383);
        c1ThemeController.SetTheme(button_zPlusCoarse, ResourceStrings.Get(33035));
        button_zPlusCoarse.UseVisualStyleBackColor = true;
        button_zPlusCoarse.Click += c1Command_cloudBoundingBoxZ0_FineMinus10x_Click;
        resources.ApplyResources(button_zMinusCoarse, ResourceStrings.Get(42371));
        button_zMinusCoarse.Name = ResourceStrings.Get(42371);
        c1ThemeController.SetTheme(button_zMinusCoarse, ResourceStrings.Get(33035));
        button_zMinusCoarse.UseVisualStyleBackColor = true;
        button_zMinusCoarse.Click += c1Command_cloudBoundingBoxZ0_FinePlus10x_Click;
        resources.ApplyResources(button_zPlusFine, ResourceStrings.Get(42391));
        button_zPlusFine.Name = ResourceStrings.Get(42391);
        c1ThemeController.SetTheme(button_zPlusFine, ResourceStrings.Get(33035));
        button_zPlusFine.UseVisualStyleBackColor = true;
        button_zPlusFine.Click += c1Command_cloudBoundingBoxZ0_FineMinus1x_Click;
        resources.ApplyResources(button_zMinusUltra, ResourceStrings.Get(42347));
        button_zMinusUltra.Name = ResourceStrings.Get(42347);
        c1ThemeController.SetTheme(button_zMinusUltra, ResourceStrings.Get(33035));
        button_zMinusUltra.UseVisualStyleBackColor = true;
        button_zMinusUltra.Click += c1Command_cloudBoundingBoxZ0_FinePlus100x_Click;
        resources.ApplyResources(button_xMinusCoarse, ResourceStrings.Get(42367));
        button_xMinusCoarse.Name = ResourceStrings.Get(42367);
        c1ThemeController.SetTheme(button_xMinusCoarse, ResourceStrings.Get(33035));
        button_xMinusCoarse.UseVisualStyleBackColor = true;
        button_xMinusCoarse.Click += c1Command_cloudBoundingBoxX0_FinePlus10x_Click;
        resources.ApplyResources(button_yMinusUltra, ResourceStrings.Get(42352));
        button_yMinusUltra.Name = ResourceStrings.Get(42352);
        c1ThemeController.SetTheme(button_yMinusUltra, ResourceStrings.Get(33035));
        button_yMinusUltra.UseVisualStyleBackColor = true;
        button_yMinusUltra.Click += c1Command_cloudBoundingBoxY0_FinePlus100x_Click;
        resources.ApplyResources(button_yMinusCoarse, ResourceStrings.Get(42306));
        button_yMinusCoarse.Name = ResourceStrings.Get(42306);
        c1ThemeController.SetTheme(button_yMinusCoarse, ResourceStrings.Get(33035));
        button_yMinusCoarse.UseVisualStyleBackColor = true;
        button_yMinusCoarse.Click += c1Command_cloudBoundingBoxY0_FinePlus10x_Click;
        resources.ApplyResources(button_yMinusFine, ResourceStrings.Get(42324));
        button_yMinusFine.Name = ResourceStrings.Get(42324);
        c1ThemeController.SetTheme(button_yMinusFine, ResourceStrings.Get(33035));
        button_yMinusFine.UseVisualStyleBackColor = true;
        button_yMinusFine.Click += c1Command_cloudBoundingBoxY0_FinePlus1x_Click;
        resources.ApplyResources(button_yPlusUltra, ResourceStrings.Get(42278));
        button_yPlusUltra.Name = ResourceStrings.Get(42278);
        c1ThemeController.SetTheme(button_yPlusUltra, ResourceStrings.Get(33035));
        button_yPlusUltra.UseVisualStyleBackColor = true;
        button_yPlusUltra.Click += c1Command_cloudBoundingBoxY0_FineMinus100x_Click;
        resources.ApplyResources(button_xMinusFine, ResourceStrings.Get(42296));
        button_xMinusFine.Name = ResourceStrings.Get(42296);
        c1ThemeController.SetTheme(button_xMinusFine, ResourceStrings.Get(33035));
        button_xMinusFine.UseVisualStyleBackColor = true;
        button_xMinusFine.Click += c1Command_cloudBoundingBoxX0_FinePlus1x_Click;
        resources.ApplyResources(button_yPlusCoarse, ResourceStrings.Get(42253));
        button_yPlusCoarse.Name = ResourceStrings.Get(42253);
        c1ThemeController.SetTheme(button_yPlusCoarse, ResourceStrings.Get(33035));
        button_yPlusCoarse.UseVisualStyleBackColor = true;
        button_yPlusCoarse.Click += c1Command_cloudBoundingBoxY0_FineMinus10x_Click;
        resources.ApplyResources(button_xPlusFine, ResourceStrings.Get(42271));
        button_xPlusFine.Name = ResourceStrings.Get(42271);
        c1ThemeController.SetTheme(button_xPlusFine, ResourceStrings.Get(33035));
        button_xPlusFine.UseVisualStyleBackColor = true;
        button_xPlusFine.Click += c1Command_cloudBoundingBoxX0_FineMinus1x_Click;
        resources.ApplyResources(button_yPlusFine, ResourceStrings.Get(42256));
        button_yPlusFine.Name = ResourceStrings.Get(42256);
        c1ThemeController.SetTheme(button_yPlusFine, ResourceStrings.Get(33035));
        button_yPlusFine.UseVisualStyleBackColor = true;
        button_yPlusFine.Click += c1Command_cloudBoundingBoxY0_FineMinus1x_Click;
        resources.ApplyResources(button_xPlusCoarse, ResourceStrings.Get(42210));
        button_xPlusCoarse.Name = ResourceStrings.Get(42210);
        c1ThemeController.SetTheme(button_xPlusCoarse, ResourceStrings.Get(33035));
        button_xPlusCoarse.UseVisualStyleBackColor = true;
        button_xPlusCoarse.Click += c1Command_cloudBoundingBoxX0_FineMinus10x_Click;
        resources.ApplyResources(button_xPlusUltra, ResourceStrings.Get(42231));
        button_xPlusUltra.Name = ResourceStrings.Get(42231);
        c1ThemeController.SetTheme(button_xPlusUltra, ResourceStrings.Get(33035));
        button_xPlusUltra.UseVisualStyleBackColor = true;
        button_xPlusUltra.Click += c1Command_cloudBoundingBoxX0_FineMinus100x_Click;

        resources.ApplyResources(label_minusFine, ResourceStrings.Get(42184));
        label_minusFine.Name = ResourceStrings.Get(42184);
        c1ThemeController.SetTheme(label_minusFine, ResourceStrings.Get(33035));
        resources.ApplyResources(label_plusFine, ResourceStrings.Get(42176));
        label_plusFine.Name = ResourceStrings.Get(42176);
        c1ThemeController.SetTheme(label_plusFine, ResourceStrings.Get(33035));
        resources.ApplyResources(label_plusCoarse, ResourceStrings.Get(42200));
        label_plusCoarse.Name = ResourceStrings.Get(42200);
        c1ThemeController.SetTheme(label_plusCoarse, ResourceStrings.Get(33035));
        resources.ApplyResources(label_plusUltraCoarse, ResourceStrings.Get(42192));
        label_plusUltraCoarse.Name = ResourceStrings.Get(42192);
        c1ThemeController.SetTheme(label_plusUltraCoarse, ResourceStrings.Get(33035));
        resources.ApplyResources(label_x, ResourceStrings.Get(42152));
        label_x.Name = ResourceStrings.Get(42152);
        c1ThemeController.SetTheme(label_x, ResourceStrings.Get(33035));
        resources.ApplyResources(label_y, ResourceStrings.Get(42174));
        label_y.Name = ResourceStrings.Get(42174);
        c1ThemeController.SetTheme(label_y, ResourceStrings.Get(33035));
        resources.ApplyResources(label_z, ResourceStrings.Get(42165));
        label_z.Name = ResourceStrings.Get(42165);
        c1ThemeController.SetTheme(label_z, ResourceStrings.Get(33035));

        c1CommandMenu_panel.CommandLinks.AddRange(new C1CommandLink[] { c1CommandLink_menuHidePanel, c1CommandLink_menuPanelAction });
        c1CommandMenu_panel.HideNonRecentLinks = false;
        c1CommandMenu_panel.Name = ResourceStrings.Get(42122);
        resources.ApplyResources(c1CommandMenu_panel, ResourceStrings.Get(42122));
        c1CommandMenu_panel.ShowToolTips = true;
        c1ThemeController.SetTheme(c1CommandMenu_panel, ResourceStrings.Get(33035));
        c1CommandLink_menuHidePanel.Command = c1Command_hidePanel;
        c1Command_hidePanel.Name = ResourceStrings.Get(42136);
        resources.ApplyResources(c1Command_hidePanel, ResourceStrings.Get(42136));
        c1Command_hidePanel.Click += c1Command_hidePanel_Click;
        c1CommandLink_menuPanelAction.Command = c1Command_panelAction;
        c1CommandLink_menuPanelAction.SortOrder = 1;
        c1Command_panelAction.Name = ResourceStrings.Get(42089);
        resources.ApplyResources(c1Command_panelAction, ResourceStrings.Get(42089));
        c1Command_panelAction.Click += c1Command_panelAction_Click;

        resources.ApplyResources(c1ToolBar_cloudHeightFilter, ResourceStrings.Get(39203));
        c1ToolBar_cloudHeightFilter.CommandHolder = c1CommandHolder_cloudHeightFilter;
        c1ToolBar_cloudHeightFilter.CommandLinks.AddRange(new C1CommandLink[]
        {
            c1CommandLink_unitUp, c1CommandLink_offsetReset, c1CommandLink_offsetImport, c1CommandLink_offsetExport,
            c1CommandLink_offsetAdd, c1CommandLink_offsetList, c1CommandLink_hidePanel
        });
        c1ToolBar_cloudHeightFilter.Movable = false;
        c1ToolBar_cloudHeightFilter.Name = ResourceStrings.Get(39203);
        c1ToolBar_cloudHeightFilter.Dock = DockStyle.Top;
        c1ToolBar_cloudHeightFilter.AutoStretch = true;
        c1ThemeController.SetTheme(c1ToolBar_cloudHeightFilter, ResourceStrings.Get(33035));
        c1ToolBar_cloudHeightFilter.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
        c1ToolBar_cloudHeightFilter.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;

        c1CommandHolder_cloudHeightFilter.Commands.Add(c1Command_cloudHeightFilterUnitUp);
        c1CommandHolder_cloudHeightFilter.Commands.Add(c1Command_cloudHeightFilterOffsetReset);
        c1CommandHolder_cloudHeightFilter.Commands.Add(c1Command_cloudBoundingBoxOffsetImport);
        c1CommandHolder_cloudHeightFilter.Commands.Add(c1Command_cloudBoundingBoxOffsetExport);
        c1CommandHolder_cloudHeightFilter.Commands.Add(c1CommandLink_cloudHeightFilterOffset);
        c1CommandHolder_cloudHeightFilter.Commands.Add(c1Command_cloudHeightFilterOffsetAdd);
        c1CommandHolder_cloudHeightFilter.Commands.Add(c1CommandMenu_panel);
        c1CommandHolder_cloudHeightFilter.Commands.Add(c1Command_hidePanel);
        c1CommandHolder_cloudHeightFilter.Commands.Add(c1Command_panelAction);
        c1CommandHolder_cloudHeightFilter.Owner = this;

        c1Command_cloudHeightFilterUnitUp.Name = ResourceStrings.Get(42103);
        resources.ApplyResources(c1Command_cloudHeightFilterUnitUp, ResourceStrings.Get(42103));
        c1Command_cloudHeightFilterUnitUp.Click += c1Command_cloudHeightFilterUnitUp_Click;
        c1Command_cloudHeightFilterOffsetReset.Name = ResourceStrings.Get(42059);
        resources.ApplyResources(c1Command_cloudHeightFilterOffsetReset, ResourceStrings.Get(42059));
        c1Command_cloudHeightFilterOffsetReset.Click += c1Command_cloudHeightFilterOffsetReset_Click;
        c1Command_cloudBoundingBoxOffsetImport.Name = ResourceStrings.Get(42048);
        resources.ApplyResources(c1Command_cloudBoundingBoxOffsetImport, ResourceStrings.Get(42048));
        c1Command_cloudBoundingBoxOffsetImport.Click += c1Command_cloudBoundingBoxOffsetImport_Click;
        c1Command_cloudBoundingBoxOffsetExport.Name = ResourceStrings.Get(42070);
        resources.ApplyResources(c1Command_cloudBoundingBoxOffsetExport, ResourceStrings.Get(42070));
        c1Command_cloudBoundingBoxOffsetExport.Click += c1Command_cloudBoundingBoxOffsetExport_Click;
        c1CommandLink_cloudHeightFilterOffset.Name = ResourceStrings.Get(42028);
        resources.ApplyResources(c1CommandLink_cloudHeightFilterOffset, ResourceStrings.Get(42028));
        c1CommandLink_cloudHeightFilterOffset.Click += c1CommandLink_cloudHeightFilterOffset_Click;
        c1Command_cloudHeightFilterOffsetAdd.Name = ResourceStrings.Get(42020);
        resources.ApplyResources(c1Command_cloudHeightFilterOffsetAdd, ResourceStrings.Get(42020));
        c1Command_cloudHeightFilterOffsetAdd.Click += c1Command_cloudHeightFilterOffsetAdd_Click;

        c1CommandLink_unitUp.ButtonLook = ButtonLookFlags.Text;
        c1CommandLink_unitUp.Command = c1Command_cloudHeightFilterUnitUp;
        c1CommandLink_offsetReset.ButtonLook = ButtonLookFlags.Text;
        c1CommandLink_offsetReset.Command = c1Command_cloudHeightFilterOffsetReset;
        c1CommandLink_offsetReset.SortOrder = 1;
        c1CommandLink_offsetImport.ButtonLook = ButtonLookFlags.Text;
        c1CommandLink_offsetImport.Command = c1Command_cloudBoundingBoxOffsetImport;
        c1CommandLink_offsetImport.Delimiter = true;
        c1CommandLink_offsetImport.SortOrder = 2;
        c1CommandLink_offsetExport.ButtonLook = ButtonLookFlags.Text;
        c1CommandLink_offsetExport.Command = c1Command_cloudBoundingBoxOffsetExport;
        c1CommandLink_offsetExport.SortOrder = 3;
        c1CommandLink_offsetAdd.ButtonLook = ButtonLookFlags.Text;
        c1CommandLink_offsetAdd.Command = c1Command_cloudHeightFilterOffsetAdd;
        c1CommandLink_offsetAdd.Delimiter = true;
        c1CommandLink_offsetAdd.SortOrder = 4;
        c1CommandLink_offsetList.ButtonLook = ButtonLookFlags.Text;
        c1CommandLink_offsetList.Command = c1CommandLink_cloudHeightFilterOffset;
        c1CommandLink_offsetList.SortOrder = 5;
        c1CommandLink_hidePanel.ButtonLook = ButtonLookFlags.Text;
        c1CommandLink_hidePanel.Command = c1Command_hidePanel;
        c1CommandLink_hidePanel.SortOrder = 6;
        resources.ApplyResources(c1CommandLink_hidePanel, ResourceStrings.Get(42041));

        saveFileDialog.RestoreDirectory = true;
        resources.ApplyResources(openFileDialog, ResourceStrings.Get(37296));
        openFileDialog.RestoreDirectory = true;

        resources.ApplyResources(this, ResourceStrings.Get(32976));
        AutoScaleMode = AutoScaleMode.Dpi;
        Controls.Add(c1ToolBar_cloudHeightFilter);
        Controls.Add(tableLayoutPanel);
        tableLayoutPanel.BringToFront();
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        AutoSize = true;
        AutoSizeMode = AutoSizeMode.GrowAndShrink;
        KeyPreview = true;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = ResourceStrings.Get(41991);
        ShowIcon = false;
        ShowInTaskbar = false;
        c1ThemeController.SetTheme(this, ResourceStrings.Get(33035));
        TopMost = true;
        ((System.ComponentModel.ISupportInitialize)c1ThemeController).EndInit();
        tableLayoutPanel.ResumeLayout(false);
        tableLayoutPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)c1NumericEdit_cloudHeightFilterOffsetZ).EndInit();
        ((System.ComponentModel.ISupportInitialize)c1NumericEdit_cloudHeightFilterOffsetY).EndInit();
        ((System.ComponentModel.ISupportInitialize)c1NumericEdit_cloudHeightFilterOffsetX).EndInit();
        ((System.ComponentModel.ISupportInitialize)button_xMinusUltra).EndInit();
        ((System.ComponentModel.ISupportInitialize)button_zPlusUltra).EndInit();
        ((System.ComponentModel.ISupportInitialize)button_zMinusFine).EndInit();
        ((System.ComponentModel.ISupportInitialize)button_zPlusCoarse).EndInit();
        ((System.ComponentModel.ISupportInitialize)button_zMinusCoarse).EndInit();
        ((System.ComponentModel.ISupportInitialize)button_zPlusFine).EndInit();
        ((System.ComponentModel.ISupportInitialize)button_zMinusUltra).EndInit();
        ((System.ComponentModel.ISupportInitialize)button_xMinusCoarse).EndInit();
        ((System.ComponentModel.ISupportInitialize)button_yMinusUltra).EndInit();
        ((System.ComponentModel.ISupportInitialize)button_yMinusCoarse).EndInit();
        ((System.ComponentModel.ISupportInitialize)button_yMinusFine).EndInit();
        ((System.ComponentModel.ISupportInitialize)button_yPlusUltra).EndInit();
        ((System.ComponentModel.ISupportInitialize)button_xMinusFine).EndInit();
        ((System.ComponentModel.ISupportInitialize)button_yPlusCoarse).EndInit();
        ((System.ComponentModel.ISupportInitialize)button_xPlusFine).EndInit();
        ((System.ComponentModel.ISupportInitialize)button_yPlusFine).EndInit();
        ((System.ComponentModel.ISupportInitialize)button_xPlusCoarse).EndInit();
        ((System.ComponentModel.ISupportInitialize)button_xPlusUltra).EndInit();
        ((System.ComponentModel.ISupportInitialize)c1CommandHolder_cloudHeightFilter).EndInit();
        ResumeLayout(false);
    }
}
