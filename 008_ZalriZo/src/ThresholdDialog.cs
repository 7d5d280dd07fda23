internal partial class ThresholdDialog : ActivationAwareForm
{
    // Fields
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Applies the "(default)" theme to the form and to each control set up in InitializeComponent.
    /// </summary>
    private C1.Win.C1Themes.C1ThemeController themeController;
    private C1.Win.C1Input.C1Button okButton;
    private C1.Win.C1Input.C1Button cancelButton;
    private System.Windows.Forms.Label stepSmallLabel;
    private System.Windows.Forms.Label stepMediumLabel;
    private System.Windows.Forms.Label stepLargeLabel;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;

        // Methods
        internal ThresholdDialog()
        {
            this.InitializeComponent();
            // Loads the session calibration steps into the editors; aae, aaf and aah sit in table
            // rows 0, 1 and 2, beside the small, medium and large labels.
            this.aae.__n42dc869db5c3559c5d8cc69d = AppState2.Session.CalibStepS;
            this.aaf.__n42dc869db5c3559c5d8cc69d = AppState2.Session.CalibStepM;
            this.aah.__n42dc869db5c3559c5d8cc69d = AppState2.Session.CalibStepL;
            return;
        }

        // Methods
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            // Copies the edits back to the session only on OK; Cancel or Escape leaves the session
            // unchanged.
            AppState2.Session.CalibStepS = this.aae.__n42dc869db5c3559c5d8cc69d;
            AppState2.Session.CalibStepM = this.aaf.__n42dc869db5c3559c5d8cc69d;
            AppState2.Session.CalibStepL = this.aah.__n42dc869db5c3559c5d8cc69d;
            return;
        }

        protected override void Dispose(bool disposing)
        {
            // Frees the designer container only on an explicit Dispose, not from a finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
            return;
        }

        // Methods
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager manager1 = new System.ComponentModel.ComponentResourceManager(typeof(ThresholdDialog));
            this.themeController = new C1.Win.C1Themes.C1ThemeController();
            this.okButton = new C1.Win.C1Input.C1Button();
            this.cancelButton = new C1.Win.C1Input.C1Button();
            this.stepSmallLabel = new System.Windows.Forms.Label();
            this.stepMediumLabel = new System.Windows.Forms.Label();
            this.stepLargeLabel = new System.Windows.Forms.Label();
            this.aae = new DecimalEdit();
            this.aah = new DecimalEdit();
            this.aaf = new DecimalEdit();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)this.themeController).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.okButton).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.cancelButton).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.aae).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.aah).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.aaf).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            manager1.ApplyResources(this.okButton, "aab");
            this.okButton.Name = "aab";
            this.themeController.SetTheme(this.okButton, "(default)");
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            manager1.ApplyResources(this.cancelButton, "aac");
            this.cancelButton.Name = "aac";
            this.themeController.SetTheme(this.cancelButton, "(default)");
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            manager1.ApplyResources(this.stepSmallLabel, "aad");
            this.stepSmallLabel.Name = "aad";
            this.themeController.SetTheme(this.stepSmallLabel, "(default)");
            manager1.ApplyResources(this.stepMediumLabel, "aag");
            this.stepMediumLabel.Name = "aag";
            this.themeController.SetTheme(this.stepMediumLabel, "(default)");
            manager1.ApplyResources(this.stepLargeLabel, "aai");
            this.stepLargeLabel.Name = "aai";
            this.themeController.SetTheme(this.stepLargeLabel, "(default)");
            manager1.ApplyResources(this.aae, "aae");
            this.aae.Calculator.BackColor = System.Drawing.Color.FromArgb(227, 0xef, 0xff);
            this.aae.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.aae.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.aae.__n8b9794607bbcacfe485db95b = 4;
            this.aae.ImagePadding = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.aae.__naa52cd823b66ae2f51565341 = 999999.0;
            this.aae.__n216a6bbd2653609466e44d1a = 0.0001;
            this.aae.Name = "aae";
            this.themeController.SetTheme(this.aae, "(default)");
            this.aae.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.aae.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            manager1.ApplyResources(this.aah, "aah");
            this.aah.Calculator.BackColor = System.Drawing.Color.FromArgb(227, 0xef, 0xff);
            this.aah.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.aah.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.aah.__n8b9794607bbcacfe485db95b = 4;
            this.aah.ImagePadding = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.aah.__naa52cd823b66ae2f51565341 = 999999.0;
            this.aah.__n216a6bbd2653609466e44d1a = 0.0001;
            this.aah.Name = "aah";
            this.themeController.SetTheme(this.aah, "(default)");
            this.aah.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.aah.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            manager1.ApplyResources(this.aaf, "aaf");
            this.aaf.Calculator.BackColor = System.Drawing.Color.FromArgb(227, 0xef, 0xff);
            this.aaf.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.aaf.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.aaf.__n8b9794607bbcacfe485db95b = 4;
            this.aaf.ImagePadding = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.aaf.__naa52cd823b66ae2f51565341 = 999999.0;
            this.aaf.__n216a6bbd2653609466e44d1a = 0.0001;
            this.aaf.Name = "aaf";
            this.themeController.SetTheme(this.aaf, "(default)");
            this.aaf.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.aaf.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            manager1.ApplyResources(this.tableLayoutPanel, "aaj");
            this.tableLayoutPanel.Controls.Add(this.aae, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.aah, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.stepSmallLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.aaf, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.stepMediumLabel, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.stepLargeLabel, 0, 2);
            this.tableLayoutPanel.Name = "aaj";
            this.themeController.SetTheme(this.tableLayoutPanel, "(default)");
            this.AcceptButton = this.okButton;
            manager1.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.themeController.SetTheme(this, "(default)");
            ((System.ComponentModel.ISupportInitialize)this.themeController).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.okButton).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.cancelButton).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.aae).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.aah).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.aaf).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            return;
        }
    }
