using System.Drawing;
using System.Windows.Forms;

partial class FileEncodingDialog
{
    private RadioButton radioFix;
    private RadioButton radioXVersion;
    private C1.Win.C1Input.C1ComboBox comboBoxVersion;
    private C1.Win.C1Input.C1ComboBox comboBoxList;

    /// <summary>
    /// Previews the head of the given file.
    /// </summary>
    internal FileEncodingDialog(string filePath)
    {
        m_filePath = filePath;
        InitializeComponent();
    }

    /// <summary>Reads the head of the file into the preview again.</summary>
    private void RefreshPreview(object sender, System.EventArgs e)
    {
        ReadReleaseFile();
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.themeController = new C1.Win.C1Themes.C1ThemeController();
        this.groupBox = new GroupBox();
        this.radioFix = new RadioButton();
        this.radioXVersion = new RadioButton();
        this.label1 = new Label();
        this.label2 = new Label();
        this.label3 = new Label();
        this.label4 = new Label();
        this.labelEncoding = new Label();
        this.labelOption = new Label();
        this.intEditEncoding = new TelneTo.UI.MIntEdit();
        this.intEditOption = new TelneTo.UI.MIntEdit();
        this.comboBoxVersion = new C1.Win.C1Input.C1ComboBox();
        this.comboBoxList = new C1.Win.C1Input.C1ComboBox();
        this.panelPreview = new Panel();
        this.superLabelPreview = new C1.Win.C1SuperTooltip.C1SuperLabel();
        this.buttonWatch = new C1.Win.C1Input.C1Button();
        this.buttonNext = new C1.Win.C1Input.C1Button();
        this.buttonOk = new C1.Win.C1Input.C1Button();
        this.buttonCancel = new C1.Win.C1Input.C1Button();
        this.groupBox.SuspendLayout();
        this.panelPreview.SuspendLayout();
        this.SuspendLayout();
        //
        // groupBox
        //
        this.groupBox.Controls.Add(this.radioFix);
        this.groupBox.Controls.Add(this.radioXVersion);
        this.groupBox.Location = new Point(12, 12);
        this.groupBox.Name = "groupBox";
        this.groupBox.Size = new Size(200, 64);
        this.groupBox.Text = "Delimiter";
        this.radioFix.Location = new Point(10, 18);
        this.radioFix.Name = "radioFix";
        this.radioFix.Size = new Size(180, 20);
        this.radioFix.Text = "Comma";
        this.radioXVersion.Location = new Point(10, 38);
        this.radioXVersion.Name = "radioXVersion";
        this.radioXVersion.Size = new Size(180, 20);
        this.radioXVersion.Text = "Space";
        //
        // encoding and option
        //
        this.labelEncoding.Location = new Point(224, 16);
        this.labelEncoding.Name = "labelEncoding";
        this.labelEncoding.Size = new Size(80, 20);
        this.labelEncoding.Text = "Encoding";
        this.intEditEncoding.Location = new Point(304, 14);
        this.intEditEncoding.Name = "intEditEncoding";
        this.intEditEncoding.Size = new Size(60, 21);
        this.labelOption.Location = new Point(224, 44);
        this.labelOption.Name = "labelOption";
        this.labelOption.Size = new Size(80, 20);
        this.labelOption.Text = "Option";
        this.intEditOption.Location = new Point(304, 42);
        this.intEditOption.Name = "intEditOption";
        this.intEditOption.Size = new Size(60, 21);
        //
        // lists
        //
        this.label1.Location = new Point(12, 88);
        this.label1.Name = "label1";
        this.label1.Size = new Size(80, 20);
        this.label1.Text = "Version";
        this.comboBoxVersion.Location = new Point(92, 86);
        this.comboBoxVersion.Name = "comboBoxVersion";
        this.comboBoxVersion.Size = new Size(180, 21);
        this.comboBoxVersion.SelectedItemChanged += new System.EventHandler(this.comboBoxVersion_ValueChanged);
        this.label2.Location = new Point(12, 116);
        this.label2.Name = "label2";
        this.label2.Size = new Size(80, 20);
        this.label2.Text = "List";
        this.comboBoxList.Location = new Point(92, 114);
        this.comboBoxList.Name = "comboBoxList";
        this.comboBoxList.Size = new Size(180, 21);
        this.buttonWatch.Location = new Point(280, 86);
        this.buttonWatch.Name = "buttonWatch";
        this.buttonWatch.Size = new Size(84, 24);
        this.buttonWatch.Text = "Preview";
        this.buttonWatch.Click += new System.EventHandler(this.RefreshPreview);
        this.buttonNext.Location = new Point(280, 114);
        this.buttonNext.Name = "buttonNext";
        this.buttonNext.Size = new Size(84, 24);
        this.buttonNext.Text = "Remove";
        this.buttonNext.Click += new System.EventHandler(this.button_Next_Click);
        //
        // preview
        //
        this.label3.Location = new Point(12, 146);
        this.label3.Name = "label3";
        this.label3.Size = new Size(80, 20);
        this.label3.Text = "Preview";
        this.label4.Location = new Point(92, 146);
        this.label4.Name = "label4";
        this.label4.Size = new Size(272, 20);
        this.panelPreview.BorderStyle = BorderStyle.FixedSingle;
        this.panelPreview.Controls.Add(this.superLabelPreview);
        this.panelPreview.Location = new Point(12, 168);
        this.panelPreview.Name = "panelPreview";
        this.panelPreview.Size = new Size(352, 140);
        this.superLabelPreview.Dock = DockStyle.Fill;
        this.superLabelPreview.Name = "superLabelPreview";
        //
        // buttons
        //
        this.buttonOk.DialogResult = DialogResult.OK;
        this.buttonOk.Location = new Point(196, 318);
        this.buttonOk.Name = "buttonOk";
        this.buttonOk.Size = new Size(80, 24);
        this.buttonOk.Text = "OK";
        this.buttonCancel.DialogResult = DialogResult.Cancel;
        this.buttonCancel.Location = new Point(284, 318);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new Size(80, 24);
        this.buttonCancel.Text = "Cancel";
        //
        // FileEncodingDialog
        //
        this.AcceptButton = this.buttonOk;
        this.CancelButton = this.buttonCancel;
        this.ClientSize = new Size(376, 354);
        this.Controls.AddRange(new Control[] { this.groupBox, this.labelEncoding, this.intEditEncoding, this.labelOption, this.intEditOption,
            this.label1, this.comboBoxVersion, this.label2, this.comboBoxList, this.buttonWatch, this.buttonNext, this.label3, this.label4,
            this.panelPreview, this.buttonOk, this.buttonCancel });
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FileEncodingDialog";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "File encoding";
        this.groupBox.ResumeLayout(false);
        this.panelPreview.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
