namespace MsfPointCloudViewer.Commands {
	partial class CmdImportPoints {
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.panelLayout = new PropertyGrid();
			this.c1ThemeController1 = new C1.Win.C1Themes.C1ThemeController();
			this.panel1 = new System.Windows.Forms.Panel();
			this.button1 = new C1.Win.C1Input.C1Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			//
			// panelLayout
			//
			this.panelLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelLayout.Name = "panelLayout";
			this.panelLayout.SelectedObject = null;
			//
			// panel1
			//
			this.panel1.Controls.Add(this.button1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 36);
			//
			// button1
			//
			this.button1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.button1.Location = new System.Drawing.Point(150, 6);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(84, 24);
			this.button1.Text = "Open...";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			//
			// CmdImportPoints
			//
			this.ClientSize = new System.Drawing.Size(240, 120);
			this.Controls.Add(this.panelLayout);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "CmdImportPoints";
			this.ShowInTaskbar = false;
			this.Text = "Import points";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
