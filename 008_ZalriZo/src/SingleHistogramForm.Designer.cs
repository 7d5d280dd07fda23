#pragma warning disable IDE1006 // 命名スタイル
sealed partial class SingleHistogramForm : global::System.Windows.Forms.Form
#pragma warning restore IDE1006 // 命名スタイル
{
    private global::System.ComponentModel.IContainer components;
    private global::C1.Win.C1Themes.C1ThemeController themeController1;
    private global::C1.Win.C1Input.C1Button okButton;
    private global::C1.Win.C1Input.C1Button cancelButton;
    private global::C1.Win.C1Input.C1Button clearButton;
    private global::System.Windows.Forms.Label label1;
    private global::DecimalEdit numericEdit1;
    private global::ZalriZo.Commands.HistogramBox histogramBox1;
    private global::System.Windows.Forms.RadioButton radioButton1;
    private global::System.Windows.Forms.RadioButton radioButton2;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components is not null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        global::System.Func<int, string> fzy = global::ResourceStrings.fzy;
        var resources = new global::System.ComponentModel.ComponentResourceManager(typeof(SingleHistogramForm));
        this.themeController1 = new global::C1.Win.C1Themes.C1ThemeController();
        this.okButton = new global::C1.Win.C1Input.C1Button();
        this.cancelButton = new global::C1.Win.C1Input.C1Button();
        this.clearButton = new global::C1.Win.C1Input.C1Button();
        this.label1 = new global::System.Windows.Forms.Label();
        this.numericEdit1 = new global::DecimalEdit();
        this.histogramBox1 = new global::ZalriZo.Commands.HistogramBox();
        this.radioButton1 = new global::System.Windows.Forms.RadioButton();
        this.radioButton2 = new global::System.Windows.Forms.RadioButton();
        ((global::System.ComponentModel.ISupportInitialize)(this.themeController1)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.okButton)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.clearButton)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.numericEdit1)).BeginInit();
        this.SuspendLayout();
        //
        // okButton
        //
        resources.ApplyResources(this.okButton, fzy(33074));
        this.okButton.DialogResult = global::System.Windows.Forms.DialogResult.OK;
        this.okButton.Name = fzy(33074);
        this.themeController1.SetTheme(this.okButton, fzy(33035));
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.VisualStyleBaseStyle = global::C1.Win.C1Input.VisualStyle.Office2010Blue;
        this.okButton.Click += new global::System.EventHandler(this.OnOkButtonClick);
        //
        // cancelButton
        //
        resources.ApplyResources(this.cancelButton, fzy(48577));
        this.cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Name = fzy(48577);
        this.themeController1.SetTheme(this.cancelButton, fzy(33035));
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.VisualStyleBaseStyle = global::C1.Win.C1Input.VisualStyle.Office2010Blue;
        //
        // clearButton
        //
        resources.ApplyResources(this.clearButton, fzy(56155));
        this.clearButton.Name = fzy(56155);
        this.themeController1.SetTheme(this.clearButton, fzy(33035));
        this.clearButton.UseVisualStyleBackColor = true;
        this.clearButton.VisualStyleBaseStyle = global::C1.Win.C1Input.VisualStyle.Office2010Blue;
        this.clearButton.Click += new global::System.EventHandler(this.OnClearButtonClick);
        //
        // label1
        //
        resources.ApplyResources(this.label1, fzy(56110));
        this.label1.Name = fzy(56110);
        this.themeController1.SetTheme(this.label1, fzy(33035));
        //
        // numericEdit1
        //
        resources.ApplyResources(this.numericEdit1, fzy(56100));
        this.numericEdit1.Calculator.BackColor = global::System.Drawing.Color.FromArgb(227, 239, 255);
        this.numericEdit1.Calculator.VisualStyle = global::C1.Win.C1Input.VisualStyle.Office2007Blue;
        this.numericEdit1.Calculator.VisualStyleBaseStyle = global::C1.Win.C1Input.VisualStyle.Office2007Blue;
        this.numericEdit1.DecimalPlaces = 2;
        this.numericEdit1.Format.FormatType = ((global::C1.Win.C1Input.FormatTypeEnum)(resources.GetObject(fzy(56125))));
        this.numericEdit1.Format.Inherit = ((global::C1.Win.C1Input.FormatInfoInheritFlags)(resources.GetObject(fzy(56091))));
        this.numericEdit1.Value = 1D;
        this.numericEdit1.Increment = 0.1D;
        this.numericEdit1.InputFormat.FormatType = ((global::C1.Win.C1Input.FormatTypeEnum)(resources.GetObject(fzy(56058))));
        this.numericEdit1.InputFormat.Inherit = ((global::C1.Win.C1Input.FormatInfoInheritFlags)(resources.GetObject(fzy(56029))));
        this.numericEdit1.ErrorInfo.ErrorAction = global::C1.Win.C1Input.ErrorActionEnum.SetValueOnError;
        this.numericEdit1.ErrorInfo.ShowErrorMessage = ((bool)(resources.GetObject(fzy(55969))));
        this.numericEdit1.ImagePadding = new global::System.Windows.Forms.Padding(0);
        this.numericEdit1.MaxValue = 99.99D;
        this.numericEdit1.MinValue = 0.01D;
        this.numericEdit1.Name = fzy(56100);
        this.numericEdit1.PostValidation.Validation = ((global::C1.Win.C1Input.PostValidationTypeEnum)(resources.GetObject(fzy(55965))));
        this.themeController1.SetTheme(this.numericEdit1, fzy(33035));
        this.numericEdit1.VisualStyle = global::C1.Win.C1Input.VisualStyle.Office2007Blue;
        this.numericEdit1.VisualStyleBaseStyle = global::C1.Win.C1Input.VisualStyle.Office2007Blue;
        //
        // histogramBox1
        //
        resources.ApplyResources(this.histogramBox1, fzy(55928));
        this.histogramBox1.Name = fzy(55928);
        this.themeController1.SetTheme(this.histogramBox1, fzy(33035));
        //
        // radioButton1
        //
        resources.ApplyResources(this.radioButton1, fzy(55885));
        this.radioButton1.Checked = true;
        this.radioButton1.Name = fzy(55885);
        this.radioButton1.TabStop = true;
        this.themeController1.SetTheme(this.radioButton1, fzy(33035));
        this.radioButton1.UseVisualStyleBackColor = true;
        this.radioButton1.CheckedChanged += new global::System.EventHandler(this.OnModeCheckedChanged);
        //
        // radioButton2
        //
        resources.ApplyResources(this.radioButton2, fzy(55902));
        this.radioButton2.Name = fzy(55902);
        this.themeController1.SetTheme(this.radioButton2, fzy(33035));
        this.radioButton2.UseVisualStyleBackColor = true;
        //
        // SingleHistogramForm
        //
        resources.ApplyResources(this, fzy(32976));
        this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.radioButton2);
        this.Controls.Add(this.radioButton1);
        this.Controls.Add(this.histogramBox1);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.clearButton);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.numericEdit1);
        this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = fzy(55895);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.themeController1.SetTheme(this, fzy(33035));
        ((global::System.ComponentModel.ISupportInitialize)(this.themeController1)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.okButton)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.clearButton)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.numericEdit1)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
