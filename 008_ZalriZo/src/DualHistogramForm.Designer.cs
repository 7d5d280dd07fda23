#pragma warning disable IDE1006 // 命名スタイル
sealed partial class DualHistogramForm : global::System.Windows.Forms.Form
#pragma warning restore IDE1006 // 命名スタイル
{
    private global::System.ComponentModel.IContainer components;
    private global::C1.Win.C1Themes.C1ThemeController themeController1;
    private global::ZalriZo.Commands.HistogramBox histogramBox1;
    private global::C1.Win.C1Input.C1Button okButton;
    private global::C1.Win.C1Input.C1Button cancelButton;
    private global::C1.Win.C1Input.C1Button clearButton;
    private global::System.Windows.Forms.Label label1;
    private global::DecimalEdit numericEdit1;
    private global::ZalriZo.Commands.HistogramBox histogramBox2;
    private global::System.Windows.Forms.Label label2;
    private global::System.Windows.Forms.Label label3;
    private global::System.Windows.Forms.RadioButton radioButton2;
    private global::System.Windows.Forms.RadioButton radioButton1;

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
        this.themeController1 = new global::C1.Win.C1Themes.C1ThemeController();
        this.okButton = new global::C1.Win.C1Input.C1Button();
        this.cancelButton = new global::C1.Win.C1Input.C1Button();
        this.clearButton = new global::C1.Win.C1Input.C1Button();
        this.label1 = new global::System.Windows.Forms.Label();
        this.numericEdit1 = new global::DecimalEdit();
        this.label2 = new global::System.Windows.Forms.Label();
        this.label3 = new global::System.Windows.Forms.Label();
        this.histogramBox2 = new global::ZalriZo.Commands.HistogramBox();
        this.histogramBox1 = new global::ZalriZo.Commands.HistogramBox();
        this.radioButton2 = new global::System.Windows.Forms.RadioButton();
        this.radioButton1 = new global::System.Windows.Forms.RadioButton();
        ((global::System.ComponentModel.ISupportInitialize)(this.themeController1)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.okButton)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.clearButton)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.numericEdit1)).BeginInit();
        this.SuspendLayout();
        //
        // okButton
        //
        this.okButton.DialogResult = global::System.Windows.Forms.DialogResult.OK;
        this.okButton.ImeMode = global::System.Windows.Forms.ImeMode.NoControl;
        this.okButton.Location = new global::System.Drawing.Point(492, 544);
        this.okButton.Name = fzy(33074);
        this.okButton.Size = new global::System.Drawing.Size(80, 20);
        this.okButton.TabIndex = 9;
        this.okButton.Text = fzy(55846);
        this.themeController1.SetTheme(this.okButton, fzy(33035));
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.VisualStyleBaseStyle = global::C1.Win.C1Input.VisualStyle.Office2010Blue;
        this.okButton.Click += new global::System.EventHandler(this.OnOkButtonClick);
        //
        // cancelButton
        //
        this.cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.ImeMode = global::System.Windows.Forms.ImeMode.NoControl;
        this.cancelButton.Location = new global::System.Drawing.Point(578, 544);
        this.cancelButton.Name = fzy(48577);
        this.cancelButton.Size = new global::System.Drawing.Size(80, 20);
        this.cancelButton.TabIndex = 10;
        this.cancelButton.Text = fzy(55841);
        this.themeController1.SetTheme(this.cancelButton, fzy(33035));
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.VisualStyleBaseStyle = global::C1.Win.C1Input.VisualStyle.Office2010Blue;
        //
        // clearButton
        //
        this.clearButton.ImeMode = global::System.Windows.Forms.ImeMode.NoControl;
        this.clearButton.Location = new global::System.Drawing.Point(156, 12);
        this.clearButton.Margin = new global::System.Windows.Forms.Padding(4, 0, 0, 0);
        this.clearButton.Name = fzy(56155);
        this.clearButton.Size = new global::System.Drawing.Size(72, 20);
        this.clearButton.TabIndex = 2;
        this.clearButton.Text = fzy(55863);
        this.themeController1.SetTheme(this.clearButton, fzy(33035));
        this.clearButton.UseVisualStyleBackColor = true;
        this.clearButton.VisualStyleBaseStyle = global::C1.Win.C1Input.VisualStyle.Office2010Blue;
        this.clearButton.Click += new global::System.EventHandler(this.OnClearButtonClick);
        //
        // label1
        //
        this.label1.AutoSize = true;
        this.label1.ImeMode = global::System.Windows.Forms.ImeMode.NoControl;
        this.label1.Location = new global::System.Drawing.Point(10, 14);
        this.label1.Margin = new global::System.Windows.Forms.Padding(0);
        this.label1.Name = fzy(56110);
        this.label1.Size = new global::System.Drawing.Size(60, 15);
        this.label1.TabIndex = 0;
        this.label1.Text = fzy(55822);
        this.themeController1.SetTheme(this.label1, fzy(33035));
        //
        // numericEdit1
        //
        this.numericEdit1.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
        this.numericEdit1.Calculator.BackColor = global::System.Drawing.Color.FromArgb(227, 239, 255);
        this.numericEdit1.Calculator.VisualStyle = global::C1.Win.C1Input.VisualStyle.Office2007Blue;
        this.numericEdit1.Calculator.VisualStyleBaseStyle = global::C1.Win.C1Input.VisualStyle.Office2007Blue;
        this.numericEdit1.DataType = typeof(double);
        this.numericEdit1.DecimalPlaces = 2;
        this.numericEdit1.Format.FormatType = global::C1.Win.C1Input.FormatTypeEnum.CustomFormat;
        this.numericEdit1.Format.Inherit = (global::C1.Win.C1Input.FormatInfoInheritFlags)476;
        this.numericEdit1.Value = 1D;
        this.numericEdit1.Increment = 0.1D;
        this.numericEdit1.InputFormat.FormatType = global::C1.Win.C1Input.FormatTypeEnum.CustomFormat;
        this.numericEdit1.InputFormat.Inherit = (global::C1.Win.C1Input.FormatInfoInheritFlags)476;
        this.numericEdit1.ErrorInfo.ErrorAction = global::C1.Win.C1Input.ErrorActionEnum.SetValueOnError;
        this.numericEdit1.ErrorInfo.ShowErrorMessage = false;
        this.numericEdit1.ImagePadding = new global::System.Windows.Forms.Padding(0);
        this.numericEdit1.Location = new global::System.Drawing.Point(72, 12);
        this.numericEdit1.Margin = new global::System.Windows.Forms.Padding(0);
        this.numericEdit1.MaxValue = 99.99D;
        this.numericEdit1.MinValue = 0.01D;
        this.numericEdit1.Name = fzy(56100);
        this.numericEdit1.PostValidation.Validation = global::C1.Win.C1Input.PostValidationTypeEnum.PreValidation;
        this.numericEdit1.Size = new global::System.Drawing.Size(80, 21);
        this.numericEdit1.TabIndex = 1;
        this.numericEdit1.Tag = null;
        this.numericEdit1.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
        this.themeController1.SetTheme(this.numericEdit1, fzy(33035));
        ((global::C1.Win.C1Input.C1TextBox)(this.numericEdit1)).Value = 1D;
        this.numericEdit1.VisibleButtons = global::C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
        this.numericEdit1.VisualStyle = global::C1.Win.C1Input.VisualStyle.Office2007Blue;
        this.numericEdit1.VisualStyleBaseStyle = global::C1.Win.C1Input.VisualStyle.Office2007Blue;
        //
        // label2
        //
        this.label2.AutoSize = true;
        this.label2.ImeMode = global::System.Windows.Forms.ImeMode.NoControl;
        this.label2.Location = new global::System.Drawing.Point(12, 40);
        this.label2.Name = fzy(55808);
        this.label2.Size = new global::System.Drawing.Size(54, 15);
        this.label2.TabIndex = 5;
        this.label2.Text = fzy(55829);
        this.themeController1.SetTheme(this.label2, fzy(33035));
        //
        // label3
        //
        this.label3.AutoSize = true;
        this.label3.ImeMode = global::System.Windows.Forms.ImeMode.NoControl;
        this.label3.Location = new global::System.Drawing.Point(12, 292);
        this.label3.Name = fzy(54765);
        this.label3.Size = new global::System.Drawing.Size(54, 15);
        this.label3.TabIndex = 7;
        this.label3.Text = fzy(54782);
        this.themeController1.SetTheme(this.label3, fzy(33035));
        //
        // histogramBox2
        //
        this.histogramBox2.Location = new global::System.Drawing.Point(12, 315);
        this.histogramBox2.Margin = new global::System.Windows.Forms.Padding(3, 6, 3, 6);
        this.histogramBox2.Name = fzy(54774);
        this.histogramBox2.Size = new global::System.Drawing.Size(646, 220);
        this.histogramBox2.TabIndex = 8;
        this.themeController1.SetTheme(this.histogramBox2, fzy(33035));
        this.histogramBox2.RatioRangeChanged += new global::System.EventHandler(this.OnSecondRangeChanged);
        //
        // histogramBox1
        //
        this.histogramBox1.Location = new global::System.Drawing.Point(12, 63);
        this.histogramBox1.Margin = new global::System.Windows.Forms.Padding(3, 5, 3, 5);
        this.histogramBox1.Name = fzy(54728);
        this.histogramBox1.Size = new global::System.Drawing.Size(646, 220);
        this.histogramBox1.TabIndex = 6;
        this.themeController1.SetTheme(this.histogramBox1, fzy(33035));
        this.histogramBox1.RatioRangeChanged += new global::System.EventHandler(this.OnFirstRangeChanged);
        //
        // radioButton2
        //
        this.radioButton2.AutoSize = true;
        this.radioButton2.ImeMode = global::System.Windows.Forms.ImeMode.NoControl;
        this.radioButton2.Location = new global::System.Drawing.Point(332, 12);
        this.radioButton2.Name = fzy(55902);
        this.radioButton2.Size = new global::System.Drawing.Size(49, 19);
        this.radioButton2.TabIndex = 4;
        this.radioButton2.Text = fzy(54746);
        this.themeController1.SetTheme(this.radioButton2, fzy(33035));
        this.radioButton2.UseVisualStyleBackColor = true;
        //
        // radioButton1
        //
        this.radioButton1.AutoSize = true;
        this.radioButton1.Checked = true;
        this.radioButton1.ImeMode = global::System.Windows.Forms.ImeMode.NoControl;
        this.radioButton1.Location = new global::System.Drawing.Point(237, 12);
        this.radioButton1.Name = fzy(55885);
        this.radioButton1.Size = new global::System.Drawing.Size(89, 19);
        this.radioButton1.TabIndex = 3;
        this.radioButton1.TabStop = true;
        this.radioButton1.Text = fzy(54741);
        this.themeController1.SetTheme(this.radioButton1, fzy(33035));
        this.radioButton1.UseVisualStyleBackColor = true;
        this.radioButton1.CheckedChanged += new global::System.EventHandler(this.OnModeCheckedChanged);
        //
        // DualHistogramForm
        //
        this.AutoScaleDimensions = new global::System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new global::System.Drawing.Size(670, 575);
        this.Controls.Add(this.radioButton2);
        this.Controls.Add(this.radioButton1);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.histogramBox2);
        this.Controls.Add(this.histogramBox1);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.clearButton);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.numericEdit1);
        this.Font = new global::System.Drawing.Font(fzy(54719), 9F);
        this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = fzy(54709);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.Text = fzy(54660);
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
