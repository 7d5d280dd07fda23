partial class OptionsForm
{
    private C1.Win.C1Input.C1ComboBox comboBoxFrame;
    private C1.Win.C1Input.C1Button buttonCancel;

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.themeController = new C1.Win.C1Themes.C1ThemeController();
        this.comboBoxFrame = new C1.Win.C1Input.C1ComboBox();
        this.buttonOk = new C1.Win.C1Input.C1Button();
        this.buttonDefaultRecover = new C1.Win.C1Input.C1Button();
        this.buttonCancel = new C1.Win.C1Input.C1Button();
        this.SuspendLayout();
        //
        // comboBoxFrame
        //
        this.comboBoxFrame.Items.Add("Eye-dome");
        this.comboBoxFrame.Items.Add("Depth");
        this.comboBoxFrame.Items.Add("Occlusion");
        this.comboBoxFrame.Location = new System.Drawing.Point(12, 12);
        this.comboBoxFrame.Name = "comboBoxFrame";
        this.comboBoxFrame.Size = new System.Drawing.Size(260, 21);
        this.comboBoxFrame.TabIndex = 0;
        this.comboBoxFrame.DropDownClosed += new C1.Win.C1Input.DropDownClosedEventHandler(this.comboBoxFrame_DropDownClosed);
        //
        // buttonDefaultRecover
        //
        this.buttonDefaultRecover.Location = new System.Drawing.Point(12, 48);
        this.buttonDefaultRecover.Name = "buttonDefaultRecover";
        this.buttonDefaultRecover.Size = new System.Drawing.Size(84, 24);
        this.buttonDefaultRecover.TabIndex = 1;
        this.buttonDefaultRecover.Text = "Default";
        this.buttonDefaultRecover.Click += new System.EventHandler(this.buttonDefaultRecover_Click);
        //
        // buttonOk
        //
        this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.buttonOk.Location = new System.Drawing.Point(108, 48);
        this.buttonOk.Name = "buttonOk";
        this.buttonOk.Size = new System.Drawing.Size(78, 24);
        this.buttonOk.TabIndex = 2;
        this.buttonOk.Text = "OK";
        this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
        //
        // buttonCancel
        //
        this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.buttonCancel.Location = new System.Drawing.Point(194, 48);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new System.Drawing.Size(78, 24);
        this.buttonCancel.TabIndex = 3;
        this.buttonCancel.Text = "Cancel";
        //
        // OptionsForm
        //
        this.AcceptButton = this.buttonOk;
        this.CancelButton = this.buttonCancel;
        this.ClientSize = new System.Drawing.Size(284, 84);
        this.Controls.Add(this.comboBoxFrame);
        this.Controls.Add(this.buttonDefaultRecover);
        this.Controls.Add(this.buttonOk);
        this.Controls.Add(this.buttonCancel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "OptionsForm";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Options";
        this.Load += new System.EventHandler(this.OptionsForm_Load);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Opens on the index the dialog was given.
    /// </summary>
    private void OptionsForm_Load(object sender, System.EventArgs e)
    {
        this.comboBoxFrame.SelectedIndex = this.SelectedIndex;
    }

    /// <summary>
    /// Selects the first (default) entry again.
    /// </summary>
    private void buttonDefaultRecover_Click(object sender, System.EventArgs e)
    {
        this.comboBoxFrame.SelectedIndex = 0;
        this.buttonDefaultRecover.Enabled = false;
    }
}
