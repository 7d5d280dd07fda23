/*
 * Shows a fixed dialog listing project file paths taken from a CommandMenuBuilder in a grid. For
 * the selected path it shows the version, author and notes read from that file's header. The user
 * can save a project, browse to open one, open the selected one, or remove it from the list. Every
 * action reads the selection through GetSelectedPath, where a row of -1 means nothing is selected.
 * Result records the outcome: it stays Quit unless a save succeeds (Default) or an open succeeds
 * (Detach). Opening hides the dialog and activates the main form first, and shows the dialog again
 * if the open fails.
 */
#region Using Directives

using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using ZalriZo.Properties;

#endregion

internal partial class ItemListDialog : ActivationAwareForm
{
	private readonly CommandMenuBuilder commandMenuBuilder;

	private System.ComponentModel.IContainer components;

	private Panel headerPanel;

	private Label titleLabel;

	private PictureBox logoPictureBox;

	private Label versionInfoLabel;

	private Label notesValueLabel;

	private Label authorValueLabel;

	private Label versionValueLabel;

	private Label captionLabel1;

	private Label captionLabel2;

	private Label captionLabel3;

	private IconButton okButton;

	private IconButton showButton;

	private C1.Win.C1Input.C1Button cancelButton;

	private C1.Win.C1Input.C1Button openButton;

	private Label listCaptionLabel;

	private C1.Win.C1Themes.C1ThemeController themeController;

	private C1.Win.C1Input.C1Button removeButton;

	private Panel buttonPanel;

	private Panel footerPanel;

	private Label copyrightLabel;

	private C1.Win.C1FlexGrid.C1FlexGrid projectGrid;
	#region Constructors

	internal ItemListDialog()
	{
		// Erforderlich für die Unterstützung des Windows Form-Designers
		InitializeComponent();

		//进行主题设置
		themeController.Theme = AppState2.ThemeName == ResourceStrings.fzy(43334)
			? ZalriZo.Properties.Resources.gkp
			: ZalriZo.Properties.Resources.gkq;

		//进行背景图片设置
		logoPictureBox.BackgroundImage = ImageResources.__nd3bff2f46df9d97c71c9e1e2().ToBitmap();
		// The logo path is the startup folder plus a resource suffix plus one of two file names,
		// chosen by UseAltLogo. If the file exists it replaces the embedded icon and the title
		// label is hidden; otherwise the title shows StatusText.
		var whiteLogo = Application.StartupPath + ZalriZo.Properties.Resources.gkr;
		whiteLogo += (AppState2.UseAltLogo
			? ZalriZo.Properties.Resources.gks
			: ZalriZo.Properties.Resources.gkt);
		if (File.Exists(whiteLogo))
		{
			logoPictureBox.BackgroundImage = null;
			logoPictureBox.Image = Image.FromFile(whiteLogo);
			logoPictureBox.AutoSize = true;
			titleLabel.Visible = false;
		}
		else
		{
			titleLabel.BackColor = headerPanel.BackColor;
			titleLabel.Text = AppState2.StatusText;
		}

		var pelbedorTdotAsm = System.Reflection.Assembly.GetExecutingAssembly();
		versionInfoLabel.BackColor = headerPanel.BackColor;
		versionInfoLabel.Text = ZalriZo.Properties.Resources.PelbedorTdotVer + pelbedorTdotAsm.GetName().Version.Major +
		           ZalriZo.Properties.Resources.gjq + pelbedorTdotAsm.GetName().Version.Minor +
		           ZalriZo.Properties.Resources.gjq + pelbedorTdotAsm.GetName().Version.Build;

		var attrib = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(pelbedorTdotAsm,
			typeof(AssemblyCopyrightAttribute));
		copyrightLabel.BackColor = footerPanel.BackColor;
		copyrightLabel.Text = attrib.Copyright;


		// This replaces the FixedSingle border set in InitializeComponent, which runs first.
		projectGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
		//flex背景色，取自界面主题
		projectGrid.Styles.EmptyArea.BackColor = projectGrid.Styles.Normal.BackColor;
		projectGrid.Styles[ZalriZo.Properties.Resources.glo].Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.None;
	}
	/// <summary>
	/// Quit stays in place when the dialog closes through Cancel or any path that does not set
	/// Result.
	/// </summary>
	private DialogResultKind resultKind = DialogResultKind.Quit;

	/// <summary>
	/// Adds one row per page name, in order. Row = -1 then leaves no row selected, so
	/// GetSelectedPath returns null until the user picks one.
	/// </summary>
	internal ItemListDialog(CommandMenuBuilder builder) : this()
	{
		commandMenuBuilder = builder;

		foreach (string text in builder.PageNames)
		{
			projectGrid.AddItem(text);
		}

		projectGrid.Row = -1;
	}

	#endregion

	#region Properties

	internal DialogResultKind Result
	{
		get
		{
			return resultKind;
		}
		private set
		{
			resultKind = value;
		}
	}
	#endregion

	#region Events

	/// <summary>
	/// If the user cancels the save dialog or the save fails, the method returns with the dialog
	/// still open and Result unchanged. Only a successful save sets Default and closes.
	/// </summary>
	private void OnOkButtonClick(object sender, EventArgs e)
	{
		if (!ProjectFileDialogs.ShowSaveProjectDialog(this, out string text))
		{
			return;
		}

		if (ProjectFileDialogs.SaveProject(text))
		{
			Result = DialogResultKind.Default;
		}
		else
		{
			return;
		}

		Close();
	}
	/// <summary>
	/// Passes null as the path to OpenProject. The dialog is hidden first so the main form is in
	/// front during the open; on failure it is shown again.
	/// </summary>
	private void OnShowButtonClick(object sender, EventArgs e)
	{
		Form mainForm = AppState2.MainForm;
		mainForm.Activate();
		Hide();

		if (ProjectFileDialogs.OpenProject(this, null))
		{
			Result = DialogResultKind.Detach;
			Close();
			return;
		}
		base.Show();
	}
	/// <summary>
	/// The path is read before the grid row is removed, because removing the row changes the
	/// current selection. The details are then refreshed for whatever row the grid selects next, or
	/// reset to placeholders if none is selected.
	/// </summary>
	private void OnRemoveButtonClick(object sender, EventArgs e)
	{
		string text = GetSelectedPath();
		if (text == null)
		{
			return;
		}
		commandMenuBuilder.RemoveItem(text);
		projectGrid.RemoveItem(projectGrid.Row);
		UpdateProjectDetails();
	}
	/// <summary>
	/// A negative row means no selection, so Open and Remove are disabled and the details are left
	/// as they are.
	/// </summary>
	private void OnGridRowColChange(object sender, EventArgs e)
	{
		int row = projectGrid.Row;
		if (row < 0)
		{
			openButton.Enabled = false;
			removeButton.Enabled = false;
			return;
		}

		UpdateProjectDetails();
		openButton.Enabled = true;
		removeButton.Enabled = true;
	}
	/// <summary>
	/// Setting Cancel stops the grid's own double-click handling after the project is opened.
	/// </summary>
	private void OnGridBeforeDoubleClick(object sender, C1.Win.C1FlexGrid.BeforeMouseDownEventArgs e)
	{
		OpenSelectedProject();
		e.Cancel = true;
	}
	private void OnOpenButtonClick(object sender, EventArgs e)
	{
		OpenSelectedProject();
	}
	/// <summary>
	/// If the listed file no longer exists, MessageHelper asks the user; if they confirm, the stale
	/// entry is removed from both the builder and the grid, and nothing is opened.
	/// </summary>
	private void OpenSelectedProject()
	{
		string text = GetSelectedPath();
		if (text != null)
		{
			if (!File.Exists(text))
			{
				if (!MessageHelper.__n216a6bbd2653609466e44d1a(new[] { ZalriZo.Properties.Resources.gjo, ZalriZo.Properties.Resources.gka }))
				{
					return;
				}
				commandMenuBuilder.RemoveItem(text);
				projectGrid.RemoveItem(projectGrid.Row);
				return;
			}

			AppState2.MainForm.Activate();
			Hide();

			if (ProjectFileDialogs.OpenProject(this, text))
			{
				Result = DialogResultKind.Detach;
			}
			else
			{
				base.Show();
				return;
			}

			Close();
		}
	}
	#endregion

	/// <summary>
	/// There are three cases. An existing file loads its header; a missing file shows the gjo text
	/// as the version and glq for author and notes; no selection sets all three labels to glq.
	/// </summary>
	private void UpdateProjectDetails()
	{
		string text = GetSelectedPath();
		if (text != null)
		{
			if (File.Exists(text))
			{
				ProjectHeader header = ProjectHeader.Load(text);
				versionValueLabel.Text = header.Version;
				authorValueLabel.Text = header.Author;
				notesValueLabel.Text = header.Notes;
			}
			else
			{
				versionValueLabel.Text = ZalriZo.Properties.Resources.gjo;
				authorValueLabel.Text = (notesValueLabel.Text = ZalriZo.Properties.Resources.glq);
			}
		}
		else
		{
			authorValueLabel.Text = (notesValueLabel.Text = (versionValueLabel.Text = ZalriZo.Properties.Resources.glq));
		}
	}
	/// <summary>
	/// The path is stored in column 0. The method returns null when no row is selected or that cell
	/// is empty.
	/// </summary>
	private string GetSelectedPath()
	{
		int row = projectGrid.Row;
		if (row < 0)
		{
			return null;
		}

		var obj = projectGrid[projectGrid.Row, 0];
		if (obj == null)
		{
			return null;
		}
		return obj.ToString();
	}
	#region Dispose

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	#endregion

	/// <summary>
	/// Builds the layout: the grid starts with zero rows, no fixed rows, whole-row selection and no
	/// editing. The grid and button event handlers are wired here.
	/// </summary>
	private void InitializeComponent()
	{
		var resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemListDialog));
		this.headerPanel = new System.Windows.Forms.Panel();
		this.titleLabel = new System.Windows.Forms.Label();
		this.logoPictureBox = new System.Windows.Forms.PictureBox();
		this.versionInfoLabel = new System.Windows.Forms.Label();
		this.okButton = new IconButton();
		this.showButton = new IconButton();
		this.notesValueLabel = new System.Windows.Forms.Label();
		this.authorValueLabel = new System.Windows.Forms.Label();
		this.versionValueLabel = new System.Windows.Forms.Label();
		this.captionLabel1 = new System.Windows.Forms.Label();
		this.captionLabel2 = new System.Windows.Forms.Label();
		this.captionLabel3 = new System.Windows.Forms.Label();
		this.cancelButton = new C1.Win.C1Input.C1Button();
		this.openButton = new C1.Win.C1Input.C1Button();
		this.listCaptionLabel = new System.Windows.Forms.Label();
		this.themeController = new C1.Win.C1Themes.C1ThemeController();
		this.removeButton = new C1.Win.C1Input.C1Button();
		this.buttonPanel = new System.Windows.Forms.Panel();
		this.projectGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
		this.copyrightLabel = new System.Windows.Forms.Label();
		this.footerPanel = new System.Windows.Forms.Panel();
		this.headerPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.okButton)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.showButton)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.openButton)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.themeController)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.removeButton)).BeginInit();
		this.buttonPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.projectGrid)).BeginInit();
		this.footerPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// headerPanel
		// 
		this.headerPanel.BackColor = System.Drawing.Color.FromArgb(63, 64, 64);
		this.headerPanel.Controls.Add(this.titleLabel);
		this.headerPanel.Controls.Add(this.logoPictureBox);
		this.headerPanel.Controls.Add(this.versionInfoLabel);
		resources.ApplyResources(this.headerPanel, "beb");
		this.headerPanel.ForeColor = System.Drawing.Color.FromArgb(45, 45, 45);
		this.headerPanel.Name = "beb";
		// 
		// titleLabel
		// 
		resources.ApplyResources(this.titleLabel, "bgf");
		this.titleLabel.ForeColor = System.Drawing.Color.FromArgb(45, 45, 45);
		this.titleLabel.Name = "bgf";
		this.themeController.SetTheme(this.titleLabel, "(없음)");
		// 
		// logoPictureBox
		// 
		resources.ApplyResources(this.logoPictureBox, "bbv");
		this.logoPictureBox.Name = "bbv";
		this.logoPictureBox.TabStop = false;
		// 
		// versionInfoLabel
		// 
		resources.ApplyResources(this.versionInfoLabel, "bew");
		this.versionInfoLabel.ForeColor = System.Drawing.Color.FromArgb(45, 45, 45);
		this.versionInfoLabel.Name = "bew";
		this.themeController.SetTheme(this.versionInfoLabel, "(없음)");
		// 
		// okButton
		// 
		this.okButton.Image = global::ZalriZo.Properties.Resources.ghi;
		resources.ApplyResources(this.okButton, "bde");
		this.okButton.Name = "bde";
		this.themeController.SetTheme(this.okButton, "(없음)");
		this.okButton.UseVisualStyleBackColor = true;
		this.okButton.Click += new System.EventHandler(this.OnOkButtonClick);
		// 
		// showButton
		// 
		this.showButton.Image = global::ZalriZo.Properties.Resources.ghj;
		resources.ApplyResources(this.showButton, "bcw");
		this.showButton.Name = "bcw";
		this.themeController.SetTheme(this.showButton, "(없음)");
		this.showButton.UseVisualStyleBackColor = true;
		this.showButton.Click += new System.EventHandler(this.OnShowButtonClick);
		// 
		// notesValueLabel
		// 
		resources.ApplyResources(this.notesValueLabel, "bgt");
		this.notesValueLabel.Name = "bgt";
		this.themeController.SetTheme(this.notesValueLabel, "(없음)");
		// 
		// authorValueLabel
		// 
		resources.ApplyResources(this.authorValueLabel, "bdn");
		this.authorValueLabel.Name = "bdn";
		this.themeController.SetTheme(this.authorValueLabel, "(없음)");
		// 
		// versionValueLabel
		// 
		resources.ApplyResources(this.versionValueLabel, "bfc");
		this.versionValueLabel.Name = "bfc";
		this.themeController.SetTheme(this.versionValueLabel, "(없음)");
		// 
		// captionLabel1
		// 
		resources.ApplyResources(this.captionLabel1, "bdz");
		this.captionLabel1.Name = "bdz";
		this.themeController.SetTheme(this.captionLabel1, "(없음)");
		// 
		// captionLabel2
		// 
		resources.ApplyResources(this.captionLabel2, "bdm");
		this.captionLabel2.Name = "bdm";
		this.themeController.SetTheme(this.captionLabel2, "(없음)");
		// 
		// captionLabel3
		// 
		resources.ApplyResources(this.captionLabel3, "bcq");
		this.captionLabel3.Name = "bcq";
		this.themeController.SetTheme(this.captionLabel3, "(없음)");
		// 
		// cancelButton
		// 
		this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		resources.ApplyResources(this.cancelButton, "bad");
		this.cancelButton.Name = "bad";
		this.themeController.SetTheme(this.cancelButton, "(없음)");
		this.cancelButton.UseVisualStyleBackColor = true;
		// 
		// openButton
		// 
		resources.ApplyResources(this.openButton, "bdj");
		this.openButton.Name = "bdj";
		this.themeController.SetTheme(this.openButton, "(없음)");
		this.openButton.UseVisualStyleBackColor = true;
		this.openButton.Click += new System.EventHandler(this.OnOpenButtonClick);
		// 
		// listCaptionLabel
		// 
		resources.ApplyResources(this.listCaptionLabel, "beh");
		this.listCaptionLabel.Name = "beh";
		this.themeController.SetTheme(this.listCaptionLabel, "(없음)");
		// 
		// removeButton
		// 
		resources.ApplyResources(this.removeButton, "bcr");
		this.removeButton.Name = "bcr";
		this.themeController.SetTheme(this.removeButton, "(없음)");
		this.removeButton.UseVisualStyleBackColor = true;
		this.removeButton.Click += new System.EventHandler(this.OnRemoveButtonClick);
		// 
		// buttonPanel
		// 
		this.buttonPanel.Controls.Add(this.okButton);
		this.buttonPanel.Controls.Add(this.showButton);
		this.buttonPanel.Controls.Add(this.cancelButton);
		resources.ApplyResources(this.buttonPanel, "bgi");
		this.buttonPanel.Name = "bgi";
		this.themeController.SetTheme(this.buttonPanel, "(없음)");
		// 
		// projectGrid
		// 
		this.projectGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
		this.projectGrid.AllowEditing = false;
		this.projectGrid.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
		resources.ApplyResources(this.projectGrid, ResourceStrings.fzy(48262));
		this.projectGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
		this.projectGrid.ExtendLastCol = true;
		this.projectGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
		this.projectGrid.Name = ResourceStrings.fzy(48262);
		this.projectGrid.Rows.Count = 0;
		this.projectGrid.Rows.DefaultSize = 22;
		this.projectGrid.Rows.Fixed = 0;
		this.projectGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
		this.projectGrid.StyleInfo = resources.GetString("bez.StyleInfo");
		this.themeController.SetTheme(this.projectGrid, "(없음)");
		this.projectGrid.BeforeDoubleClick += new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(this.OnGridBeforeDoubleClick);
		this.projectGrid.RowColChange += new System.EventHandler(this.OnGridRowColChange);
		// 
		// copyrightLabel
		// 
		this.copyrightLabel.ForeColor = System.Drawing.Color.FromArgb(45, 45, 45);
		resources.ApplyResources(this.copyrightLabel, "bee");
		this.copyrightLabel.Name = "bee";
		this.themeController.SetTheme(this.copyrightLabel, "(없음)");
		// 
		// footerPanel
		// 
		this.footerPanel.BackColor = System.Drawing.Color.FromArgb(63, 64, 64);
		this.footerPanel.Controls.Add(this.copyrightLabel);
		resources.ApplyResources(this.footerPanel, "bcs");
		this.footerPanel.Name = "bcs";
		// 
		// ItemListDialog
		// 
		resources.ApplyResources(this, "bcb");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.ControlBox = false;
		this.Controls.Add(this.projectGrid);
		this.Controls.Add(this.buttonPanel);
		this.Controls.Add(this.removeButton);
		this.Controls.Add(this.listCaptionLabel);
		this.Controls.Add(this.notesValueLabel);
		this.Controls.Add(this.authorValueLabel);
		this.Controls.Add(this.versionValueLabel);
		this.Controls.Add(this.captionLabel1);
		this.Controls.Add(this.captionLabel2);
		this.Controls.Add(this.captionLabel3);
		this.Controls.Add(this.openButton);
		this.Controls.Add(this.headerPanel);
		this.Controls.Add(this.footerPanel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "bca";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.themeController.SetTheme(this, "(없음)");
		this.headerPanel.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.okButton)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.showButton)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.openButton)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.themeController)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.removeButton)).EndInit();
		this.buttonPanel.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.projectGrid)).EndInit();
		this.footerPanel.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();

	}
	/// <summary>
	/// NewProject and Opened are aliases with the same values as Default (0) and Detach (1), so
	/// NewProject == Default is true. A switch cannot list both names of one pair as separate
	/// cases.
	/// </summary>
	internal enum DialogResultKind
	{
		Default,
		Detach,
		Quit,
		NewProject = Default,
		Opened = Detach,
	}
}
