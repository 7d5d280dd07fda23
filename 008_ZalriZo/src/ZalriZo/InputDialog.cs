/*
 * Shows a fixed-size themed dialog with four numeric boxes in a two-row grid, one row per range.
 * The boxes are prefilled from the Start and End of two models. Escape or Cancel closes it with
 * DialogResult.Cancel, and Enter triggers the OK handler.
 */
namespace ZalriZo {
    using ChunkBounds = NumberBox;
    using DialogState = Msf.Geometry.Segment;
    using EditModel = SampleLine;
    using System.ComponentModel;
    using System.Windows.Forms;
    using C1.Win.C1Themes;
    using C1.Win.C1Input;
    internal partial class InputDialog : ActivationAwareForm {
        private IContainer components;
        private C1ThemeController themeController;
        private TableLayoutPanel layoutPanel;
        private C1Button okButton;
        private C1Button cancelButton;
        private Label secondStartLabel;
        private Label firstStartLabel;
        private Label firstEndLabel;
        private Label secondEndLabel;
        /// <summary>
        /// InitializeComponent must run first because it creates the four boxes that the following
        /// lines fill.
        /// </summary>
        public InputDialog(in EditModel first, in EditModel second) {
            InitializeComponent();
            firstStartBox.NumericValue = first.Start;
            firstEndBox.NumericValue = first.End;
            secondStartBox.NumericValue = second.Start;
            secondEndBox.NumericValue = second.End;
        }
        internal DialogState State {
            get {
                return state;
            }
            private set {
                state = value;
            }
        }
        /// <summary>
        /// Components are disposed only on explicit disposal, not from the finalizer, and only when
        /// the container exists.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Layout and initialisation stay suspended until every control is configured, then resume
        /// together.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager e = new ComponentResourceManager(typeof(InputDialog));
            themeController = new C1ThemeController();
            layoutPanel = new TableLayoutPanel();
            secondEndBox = new ChunkBounds();
            secondStartBox = new ChunkBounds();
            firstEndBox = new ChunkBounds();
            firstStartBox = new ChunkBounds();
            secondStartLabel = new Label();
            firstStartLabel = new Label();
            firstEndLabel = new Label();
            secondEndLabel = new Label();
            okButton = new C1Button();
            cancelButton = new C1Button();
            ((ISupportInitialize)(themeController)).BeginInit();
            layoutPanel.SuspendLayout();
            ((ISupportInitialize)(okButton)).BeginInit();
            ((ISupportInitialize)(cancelButton)).BeginInit();
            SuspendLayout();
            // 
            // layoutPanel
            // 
            e.ApplyResources(layoutPanel, ResourceStrings.Get(39102));
            layoutPanel.Controls.Add(secondEndBox, 3, 1);
            layoutPanel.Controls.Add(secondStartBox, 1, 1);
            layoutPanel.Controls.Add(firstEndBox, 3, 0);
            layoutPanel.Controls.Add(firstStartBox, 1, 0);
            layoutPanel.Controls.Add(secondStartLabel, 0, 1);
            layoutPanel.Controls.Add(firstStartLabel, 0, 0);
            layoutPanel.Controls.Add(firstEndLabel, 2, 0);
            layoutPanel.Controls.Add(secondEndLabel, 2, 1);
            layoutPanel.Name = ResourceStrings.Get(39102);
            themeController.SetTheme(layoutPanel, ResourceStrings.Get(33035));
            // 
            // secondEndBox
            // 
            e.ApplyResources(secondEndBox, ResourceStrings.Get(60775));
            secondEndBox.DisplayWidth = 84;
            secondEndBox.Name = ResourceStrings.Get(60775);
            themeController.SetTheme(secondEndBox, ResourceStrings.Get(33035));
            secondEndBox.FormatKey = ResourceStrings.Get(33126);
            secondEndBox.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // secondStartBox
            // 
            e.ApplyResources(secondStartBox, ResourceStrings.Get(60798));
            secondStartBox.DisplayWidth = 84;
            secondStartBox.Name = ResourceStrings.Get(60798);
            themeController.SetTheme(secondStartBox, ResourceStrings.Get(33035));
            secondStartBox.FormatKey = ResourceStrings.Get(33126);
            secondStartBox.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // firstEndBox
            // 
            e.ApplyResources(firstEndBox, ResourceStrings.Get(60793));
            firstEndBox.DisplayWidth = 84;
            firstEndBox.Name = ResourceStrings.Get(60793);
            themeController.SetTheme(firstEndBox, ResourceStrings.Get(33035));
            firstEndBox.FormatKey = ResourceStrings.Get(33126);
            firstEndBox.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // firstStartBox
            // 
            e.ApplyResources(firstStartBox, ResourceStrings.Get(60784));
            firstStartBox.DisplayWidth = 84;
            firstStartBox.Name = ResourceStrings.Get(60784);
            themeController.SetTheme(firstStartBox, ResourceStrings.Get(33035));
            firstStartBox.FormatKey = ResourceStrings.Get(33126);
            firstStartBox.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // secondStartLabel
            // 
            e.ApplyResources(secondStartLabel, ResourceStrings.Get(60747));
            secondStartLabel.Name = ResourceStrings.Get(60747);
            themeController.SetTheme(secondStartLabel, ResourceStrings.Get(33035));
            // 
            // firstStartLabel
            // 
            e.ApplyResources(firstStartLabel, ResourceStrings.Get(60762));
            firstStartLabel.Name = ResourceStrings.Get(60762);
            themeController.SetTheme(firstStartLabel, ResourceStrings.Get(33035));
            // 
            // firstEndLabel
            // 
            e.ApplyResources(firstEndLabel, ResourceStrings.Get(60717));
            firstEndLabel.Name = ResourceStrings.Get(60717);
            themeController.SetTheme(firstEndLabel, ResourceStrings.Get(33035));
            // 
            // secondEndLabel
            // 
            e.ApplyResources(secondEndLabel, ResourceStrings.Get(60732));
            secondEndLabel.Name = ResourceStrings.Get(60732);
            themeController.SetTheme(secondEndLabel, ResourceStrings.Get(33035));
            // 
            // okButton
            // 
            e.ApplyResources(okButton, ResourceStrings.Get(33074));
            okButton.Name = ResourceStrings.Get(33074);
            themeController.SetTheme(okButton, ResourceStrings.Get(33035));
            okButton.UseVisualStyleBackColor = true;
            okButton.VisualStyleBaseStyle = VisualStyle.Office2010Blue;
            okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            e.ApplyResources(cancelButton, ResourceStrings.Get(33025));
            cancelButton.Name = ResourceStrings.Get(33025);
            themeController.SetTheme(cancelButton, ResourceStrings.Get(33035));
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.VisualStyleBaseStyle = VisualStyle.Office2010Blue;
            // 
            // InputDialog
            // 
            AcceptButton = okButton;
            e.ApplyResources(this, ResourceStrings.Get(32976));
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            CancelButton = cancelButton;
            Controls.Add(layoutPanel);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = ResourceStrings.Get(60687);
            ShowIcon = false;
            ShowInTaskbar = false;
            themeController.SetTheme(this, ResourceStrings.Get(33035));
            ((System.ComponentModel.ISupportInitialize)(themeController)).EndInit();
            layoutPanel.ResumeLayout(false);
            layoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(okButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cancelButton)).EndInit();
            ResumeLayout(false);
        }
    }
}
