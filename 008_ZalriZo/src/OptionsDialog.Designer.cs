using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1Themes;
using C1.Win.C1Input;

partial class OptionsDialog {
	private IContainer components = null;

	private C1ThemeController c1ThemeController;

	private C1Button btnOK;
	private C1Button btnCancel;

	private C1TextBox txt_latitude;
	private C1TextBox txt_longitude;

	private Label label3;
	private Label label4;

	protected override void Dispose(bool disposing) {
		if (disposing && this.components != null) {
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsDialog));
		this.c1ThemeController = new C1.Win.C1Themes.C1ThemeController();
		this.btnOK = new C1.Win.C1Input.C1Button();
		this.btnCancel = new C1.Win.C1Input.C1Button();
		this.txt_latitude = new C1.Win.C1Input.C1TextBox();
		this.txt_longitude = new C1.Win.C1Input.C1TextBox();
		this.label3 = new System.Windows.Forms.Label();
		this.label4 = new System.Windows.Forms.Label();
		((System.ComponentModel.ISupportInitialize)(this.c1ThemeController)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.btnOK)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.txt_latitude)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.txt_longitude)).BeginInit();
		this.SuspendLayout();
		// 
		// btnOK
		// 
		resources.ApplyResources(this.btnOK, "btnOK");
		this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.btnOK.Name = "btnOK";
		this.c1ThemeController.SetTheme(this.btnOK, "(default)");
		this.btnOK.UseVisualStyleBackColor = true;
		this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
		this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
		// 
		// btnCancel
		// 
		resources.ApplyResources(this.btnCancel, "btnCancel");
		this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnCancel.Name = "btnCancel";
		this.c1ThemeController.SetTheme(this.btnCancel, "(default)");
		this.btnCancel.UseVisualStyleBackColor = true;
		this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
		// 
		// txt_latitude
		// 
		resources.ApplyResources(this.txt_latitude, "txt_latitude");
		this.txt_latitude.DisplayFormat.CalendarType = ((C1.Win.C1Input.CalendarType)(resources.GetObject("txt_latitude.DisplayFormat.CalendarType")));
		this.txt_latitude.DisplayFormat.Inherit = ((C1.Win.C1Input.FormatInfoInheritFlags)(resources.GetObject("txt_latitude.DisplayFormat.Inherit")));
		this.txt_latitude.EditFormat.CalendarType = ((C1.Win.C1Input.CalendarType)(resources.GetObject("txt_latitude.EditFormat.CalendarType")));
		this.txt_latitude.EditFormat.Inherit = ((C1.Win.C1Input.FormatInfoInheritFlags)(resources.GetObject("txt_latitude.EditFormat.Inherit")));
		this.txt_latitude.ErrorInfo.BeepOnError = ((bool)(resources.GetObject("txt_latitude.ErrorInfo.BeepOnError")));
		this.txt_latitude.ErrorInfo.ErrorMessage = resources.GetString("txt_latitude.ErrorInfo.ErrorMessage");
		this.txt_latitude.ErrorInfo.ErrorMessageCaption = resources.GetString("txt_latitude.ErrorInfo.ErrorMessageCaption");
		this.txt_latitude.ErrorInfo.ShowErrorMessage = ((bool)(resources.GetObject("txt_latitude.ErrorInfo.ShowErrorMessage")));
		this.txt_latitude.MaskInfo.AutoTabWhenFilled = ((bool)(resources.GetObject("txt_latitude.MaskInfo.AutoTabWhenFilled")));
		this.txt_latitude.MaskInfo.CopyWithLiterals = ((bool)(resources.GetObject("txt_latitude.MaskInfo.CopyWithLiterals")));
		this.txt_latitude.MaskInfo.Inherit = ((C1.Win.C1Input.MaskInfoInheritFlags)(resources.GetObject("txt_latitude.MaskInfo.Inherit")));
		this.txt_latitude.MaskInfo.PromptChar = ((char)(resources.GetObject("txt_latitude.MaskInfo.PromptChar")));
		this.txt_latitude.MaskInfo.ShowLiterals = ((C1.Win.C1Input.ShowLiteralsEnum)(resources.GetObject("txt_latitude.MaskInfo.ShowLiterals")));
		this.txt_latitude.MaskInfo.StoredEmptyChar = ((char)(resources.GetObject("txt_latitude.MaskInfo.StoredEmptyChar")));
		this.txt_latitude.Name = "txt_latitude";
		this.txt_latitude.ParseInfo.DateTimeStyle = ((C1.Win.C1Input.DateTimeStyleFlags)(resources.GetObject("txt_latitude.ParseInfo.DateTimeStyle")));
		this.txt_latitude.ParseInfo.Inherit = ((C1.Win.C1Input.ParseInfoInheritFlags)(resources.GetObject("txt_latitude.ParseInfo.Inherit")));
		this.txt_latitude.ParseInfo.NumberStyle = ((C1.Win.C1Input.NumberStyleFlags)(resources.GetObject("txt_latitude.ParseInfo.NumberStyle")));
		this.txt_latitude.PostValidation.Inherit = ((C1.Win.C1Input.PostValidationInheritFlags)(resources.GetObject("txt_latitude.PostValidation.Inherit")));
		this.txt_latitude.PostValidation.Validation = ((C1.Win.C1Input.PostValidationTypeEnum)(resources.GetObject("txt_latitude.PostValidation.Validation")));
		this.txt_latitude.PreValidation.Inherit = ((C1.Win.C1Input.PreValidationInheritFlags)(resources.GetObject("txt_latitude.PreValidation.Inherit")));
		this.txt_latitude.PreValidation.ItemSeparator = resources.GetString("txt_latitude.PreValidation.ItemSeparator");
		this.txt_latitude.PreValidation.PatternString = resources.GetString("txt_latitude.PreValidation.PatternString");
		this.txt_latitude.PreValidation.RegexOptions = ((C1.Win.C1Input.RegexOptionFlags)(resources.GetObject("txt_latitude.PreValidation.RegexOptions")));
		this.txt_latitude.PreValidation.Validation = ((C1.Win.C1Input.PreValidationTypeEnum)(resources.GetObject("txt_latitude.PreValidation.Validation")));
		this.c1ThemeController.SetTheme(this.txt_latitude, "(default)");
		this.txt_latitude.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
		this.txt_latitude.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
		// 
		// txt_longitude
		// 
		resources.ApplyResources(this.txt_longitude, "txt_longitude");
		this.txt_longitude.DisplayFormat.CalendarType = ((C1.Win.C1Input.CalendarType)(resources.GetObject("txt_longitude.DisplayFormat.CalendarType")));
		this.txt_longitude.DisplayFormat.Inherit = ((C1.Win.C1Input.FormatInfoInheritFlags)(resources.GetObject("txt_longitude.DisplayFormat.Inherit")));
		this.txt_longitude.EditFormat.CalendarType = ((C1.Win.C1Input.CalendarType)(resources.GetObject("txt_longitude.EditFormat.CalendarType")));
		this.txt_longitude.EditFormat.Inherit = ((C1.Win.C1Input.FormatInfoInheritFlags)(resources.GetObject("txt_longitude.EditFormat.Inherit")));
		this.txt_longitude.ErrorInfo.BeepOnError = ((bool)(resources.GetObject("txt_longitude.ErrorInfo.BeepOnError")));
		this.txt_longitude.ErrorInfo.ErrorMessage = resources.GetString("txt_longitude.ErrorInfo.ErrorMessage");
		this.txt_longitude.ErrorInfo.ErrorMessageCaption = resources.GetString("txt_longitude.ErrorInfo.ErrorMessageCaption");
		this.txt_longitude.ErrorInfo.ShowErrorMessage = ((bool)(resources.GetObject("txt_longitude.ErrorInfo.ShowErrorMessage")));
		this.txt_longitude.MaskInfo.AutoTabWhenFilled = ((bool)(resources.GetObject("txt_longitude.MaskInfo.AutoTabWhenFilled")));
		this.txt_longitude.MaskInfo.CopyWithLiterals = ((bool)(resources.GetObject("txt_longitude.MaskInfo.CopyWithLiterals")));
		this.txt_longitude.MaskInfo.Inherit = ((C1.Win.C1Input.MaskInfoInheritFlags)(resources.GetObject("txt_longitude.MaskInfo.Inherit")));
		this.txt_longitude.MaskInfo.PromptChar = ((char)(resources.GetObject("txt_longitude.MaskInfo.PromptChar")));
		this.txt_longitude.MaskInfo.ShowLiterals = ((C1.Win.C1Input.ShowLiteralsEnum)(resources.GetObject("txt_longitude.MaskInfo.ShowLiterals")));
		this.txt_longitude.MaskInfo.StoredEmptyChar = ((char)(resources.GetObject("txt_longitude.MaskInfo.StoredEmptyChar")));
		this.txt_longitude.Name = "txt_longitude";
		this.txt_longitude.ParseInfo.DateTimeStyle = ((C1.Win.C1Input.DateTimeStyleFlags)(resources.GetObject("txt_longitude.ParseInfo.DateTimeStyle")));
		this.txt_longitude.ParseInfo.Inherit = ((C1.Win.C1Input.ParseInfoInheritFlags)(resources.GetObject("txt_longitude.ParseInfo.Inherit")));
		this.txt_longitude.ParseInfo.NumberStyle = ((C1.Win.C1Input.NumberStyleFlags)(resources.GetObject("txt_longitude.ParseInfo.NumberStyle")));
		this.txt_longitude.PostValidation.Inherit = ((C1.Win.C1Input.PostValidationInheritFlags)(resources.GetObject("txt_longitude.PostValidation.Inherit")));
		this.txt_longitude.PostValidation.Validation = ((C1.Win.C1Input.PostValidationTypeEnum)(resources.GetObject("txt_longitude.PostValidation.Validation")));
		this.txt_longitude.PreValidation.Inherit = ((C1.Win.C1Input.PreValidationInheritFlags)(resources.GetObject("txt_longitude.PreValidation.Inherit")));
		this.txt_longitude.PreValidation.ItemSeparator = resources.GetString("txt_longitude.PreValidation.ItemSeparator");
		this.txt_longitude.PreValidation.PatternString = resources.GetString("txt_longitude.PreValidation.PatternString");
		this.txt_longitude.PreValidation.RegexOptions = ((C1.Win.C1Input.RegexOptionFlags)(resources.GetObject("txt_longitude.PreValidation.RegexOptions")));
		this.txt_longitude.PreValidation.Validation = ((C1.Win.C1Input.PreValidationTypeEnum)(resources.GetObject("txt_longitude.PreValidation.Validation")));
		this.c1ThemeController.SetTheme(this.txt_longitude, "(default)");
		this.txt_longitude.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
		this.txt_longitude.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
		// 
		// label3
		// 
		resources.ApplyResources(this.label3, "label3");
		this.label3.Name = "label3";
		this.c1ThemeController.SetTheme(this.label3, "(default)");
		// 
		// label4
		// 
		resources.ApplyResources(this.label4, "label4");
		this.label4.Name = "label4";
		this.c1ThemeController.SetTheme(this.label4, "(default)");
		// 
		// FieldSettingGTile
		// 
		this.AcceptButton = this.btnOK;
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.CancelButton = this.btnCancel;
		this.Controls.Add(this.label4);
		this.Controls.Add(this.label3);
		this.Controls.Add(this.txt_longitude);
		this.Controls.Add(this.txt_latitude);
		this.Controls.Add(this.btnOK);
		this.Controls.Add(this.btnCancel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "FieldSettingGTile";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.c1ThemeController.SetTheme(this, "(default)");
		((System.ComponentModel.ISupportInitialize)(this.c1ThemeController)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.btnOK)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.txt_latitude)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.txt_longitude)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();

	}
}
