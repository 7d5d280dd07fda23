internal partial class RangeDialog : ActivationAwareForm
{
    private System.ComponentModel.IContainer components;
    private C1.Win.C1Themes.C1ThemeController _themeController;
    private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel1;
    private C1.Win.C1Input.C1Button _buttonOK;
    private C1.Win.C1Input.C1Button _buttonCancel;
    private System.Windows.Forms.Label _labelMin;
    private System.Windows.Forms.Label _labelMax;

    public RangeDialog(in MultiImageModel.TargetImage imageSource)
    {
        InitializeComponent();
        _editMax.Value = imageSource.Max;
        _editMin.Value = imageSource.Min;
    }

    internal EditModel Result { get; private set; }

    private void ButtonOK_Click(object sender, System.EventArgs e)
    {
        Result = new EditModel(_editMin.Value, _editMax.Value);
        this.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.Close();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RangeDialog));
        this._themeController = new C1.Win.C1Themes.C1ThemeController();
        this._tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
        this._editMax = new ChunkBounds();
        this._labelMin = new System.Windows.Forms.Label();
        this._labelMax = new System.Windows.Forms.Label();
        this._editMin = new ChunkBounds();
        this._buttonOK = new C1.Win.C1Input.C1Button();
        this._buttonCancel = new C1.Win.C1Input.C1Button();
        ((System.ComponentModel.ISupportInitialize)(this._themeController)).BeginInit();
        this._tableLayoutPanel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this._buttonOK)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._buttonCancel)).BeginInit();
        this.SuspendLayout();
        // 
        // _tableLayoutPanel1
        // 
        resources.ApplyResources(this._tableLayoutPanel1, "_tableLayoutPanel1");
        this._tableLayoutPanel1.Controls.Add(this._editMax, 1, 0);
        this._tableLayoutPanel1.Controls.Add(this._labelMin, 0, 0);
        this._tableLayoutPanel1.Controls.Add(this._labelMax, 0, 1);
        this._tableLayoutPanel1.Controls.Add(this._editMin, 1, 1);
        this._tableLayoutPanel1.Name = "_tableLayoutPanel1";
        this._themeController.SetTheme(this._tableLayoutPanel1, "(default)");
        // 
        // _editMax
        // 
        resources.ApplyResources(this._editMax, "_editMax");
        this._editMax.EditorWidth = 96;
        this._editMax.Name = "_editMax";
        this._themeController.SetTheme(this._editMax, "(default)");
        this._editMax.CustomFormat = "N2";
        this._editMax.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
        // 
        // _labelMin
        // 
        resources.ApplyResources(this._labelMin, "_labelMin");
        this._labelMin.Name = "_labelMin";
        this._themeController.SetTheme(this._labelMin, "(default)");
        // 
        // _labelMax
        // 
        resources.ApplyResources(this._labelMax, "_labelMax");
        this._labelMax.Name = "_labelMax";
        this._themeController.SetTheme(this._labelMax, "(default)");
        // 
        // _editMin
        // 
        resources.ApplyResources(this._editMin, "_editMin");
        this._editMin.EditorWidth = 96;
        this._editMin.Name = "_editMin";
        this._themeController.SetTheme(this._editMin, "(default)");
        this._editMin.CustomFormat = "N2";
        this._editMin.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
        // 
        // _buttonOK
        // 
        resources.ApplyResources(this._buttonOK, "_buttonOK");
        this._buttonOK.Name = "_buttonOK";
        this._themeController.SetTheme(this._buttonOK, "(default)");
        this._buttonOK.UseVisualStyleBackColor = true;
        this._buttonOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
        this._buttonOK.Click += ButtonOK_Click;
        // 
        // _buttonCancel
        // 
        this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        resources.ApplyResources(this._buttonCancel, "_buttonCancel");
        this._buttonCancel.Name = "_buttonCancel";
        this._themeController.SetTheme(this._buttonCancel, "(default)");
        this._buttonCancel.UseVisualStyleBackColor = true;
        this._buttonCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
        // 
        // RangeDialog
        // 
        this.AcceptButton = this._buttonOK;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.CancelButton = this._buttonCancel;
        this.Controls.Add(this._tableLayoutPanel1);
        this.Controls.Add(this._buttonOK);
        this.Controls.Add(this._buttonCancel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.KeyPreview = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "GlobalAdjust";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this._themeController.SetTheme(this, "(default)");
        ((System.ComponentModel.ISupportInitialize)(this._themeController)).EndInit();
        this._tableLayoutPanel1.ResumeLayout(false);
        this._tableLayoutPanel1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this._buttonOK)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._buttonCancel)).EndInit();
        this.ResumeLayout(false);
    }
}
