using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1SplitContainer;
using C1.Win.C1SuperTooltip;
using C1.Win.C1Themes;

/// <summary>
/// The designer half of MainForm: the main toolbar with the command holder's commands and menus,
/// the panels beside and above the GL view, the status strip, and the tool windows and state the
/// window starts with.
/// </summary>
internal partial class MainForm
{
	/// <summary>
	/// Runs the view tools (the mouse tools of the GL view) one at a time.
	/// </summary>
	private CadHost cadHost;

	private C1ToolBar mainToolBar;

	private ThemedGridControl projectInfoPanel;

	private PropertyInspectorView viewSettingsPanel;

	private CellGridView segmentListPanel;

	internal MainForm()
	{
		controlPanel = new ControlPanelForm();
		timelineNavigator = new TimelineNavigator();

		InitializeComponent();

		recentFilesMenu = new CommandMenuBuilder(c1CommandMenu2, AppState2.AppConfig, Name + @"\RecentFiles");
		recentFilesMenu.Rebuild(new ClickEventHandler(OnRecentFileClick));

		AppState2.MainForm = this;
		cadHost = new CadHost(glView.Canvas);
		glView.AttachStatusItems(new ViewHandlerHost(), statusLabel2, statusLabel4);
		AppState2.Tracker.Viewer = glView.Canvas;
		AppState2.Config.Session = glView.Canvas;
		timelineNavigator.Host = glView;

		controlPanel.CloseRequested += OnControlPanelClosed;
		controlPanel.KeyDown += OnShortcutKeyDown;
		timelineNavigator.KeyDown += OnShortcutKeyDown;
		timelineNavigator.RangeChanged += OnRedrawRequested;
		AppState2.Guide.MessageChanged += OnMessageChanged;
		AppState2.Notified += OnAppNotified;

		themeController.SetTheme(this, C1ThemeController.ApplicationTheme);
		UpdateCommandStates(AppState2.Locale.Mode);
		UpdateControlPanelState();
	}

	private static C1CommandLink NewLink(C1Command command, bool delimiter = false)
	{
		return new C1CommandLink { Command = command, Delimiter = delimiter };
	}

	private static C1Command NewCommand(string name, ClickEventHandler click)
	{
		C1Command command = new C1Command { Name = name, Text = name };
		if (click != null)
		{
			command.Click += click;
		}
		return command;
	}

	private static C1CommandMenu NewMenu(string name, params C1CommandLink[] links)
	{
		C1CommandMenu menu = new C1CommandMenu { Name = name, Text = name };
		menu.CommandLinks.AddRange(links);
		return menu;
	}

	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		themeController = new C1ThemeController();
		c1CommandHolder1 = new C1CommandHolder();
		SuspendLayout();

		// Commands: project file, import, export, report, view, edit, tools, control panel, help.
		c1Command1 = NewCommand("c1Command1", OnNewProjectClick);
		c1Command2 = NewCommand("c1Command2", OnOpenProjectClick);
		c1CommandMenu2 = NewMenu("c1CommandMenu2");
		c1Command3 = NewCommand("c1Command3", OnOptionsClick);
		c1Command4 = NewCommand("c1Command4", OnSettingsClick);
		c1Command5 = NewCommand("c1Command5", OnRefreshClick);
		c1Command6 = NewCommand("c1Command6", OnExitClick);
		c1CommandMenu1 = NewMenu("c1CommandMenu1",
			c1CommandLink2 = NewLink(c1Command1),
			c1CommandLink3 = NewLink(c1Command2),
			c1CommandLink4 = NewLink(c1CommandMenu2),
			c1CommandLink5 = NewLink(c1Command3, true),
			c1CommandLink6 = NewLink(c1Command4),
			c1CommandLink7 = NewLink(c1Command5),
			c1CommandLink8 = NewLink(c1Command6, true));

		importCommand = NewCommand("importCommand", OnImportClick);

		c1Command7 = NewCommand("c1Command7", OnExportZoneClick);
		c1Command8 = NewCommand("c1Command8", OnExportProfileClick);
		c1Command9 = NewCommand("c1Command9", OnExportChainageClick);
		c1Command10 = NewCommand("c1Command10", OnExportMiscClick);
		c1Command11 = NewCommand("c1Command11", OnExportDataClick);
		exportMenu = NewMenu("exportMenu",
			c1CommandLink9 = NewLink(c1Command7),
			c1CommandLink10 = NewLink(c1Command8),
			c1CommandLink11 = NewLink(c1Command9),
			c1CommandLink12 = NewLink(c1Command10),
			c1CommandLink13 = NewLink(c1Command11, true));

		c1Command12 = NewCommand("c1Command12", OnReportClick);
		c1Command13 = NewCommand("c1Command13", OnSaveSnapshotClick);
		timelineCommand = NewCommand("timelineCommand", OnTimelineClick);

		c1Command29 = NewCommand("c1Command29", OnEditClick);
		c1Command32 = NewCommand("c1Command32", OnUndoClick);
		c1Command37 = NewCommand("c1Command37", OnStateToggleClick);
		c1Command38 = NewCommand("c1Command38", OnSubviewDragClick);
		c1Command33 = NewCommand("c1Command33", OnPaletteToolClick);
		c1Command40 = NewCommand("c1Command40", OnModeToggleToolClick);
		c1Command14 = NewCommand("c1Command14", OnTileWindowsClick);
		c1Command39 = NewCommand("c1Command39", OnCloseWindowsClick);
		c1CommandMenu3 = NewMenu("c1CommandMenu3",
			c1CommandLink35 = NewLink(c1Command29),
			c1CommandLink36 = NewLink(c1Command32),
			c1CommandLink37 = NewLink(c1Command37, true),
			c1CommandLink38 = NewLink(c1Command38),
			c1CommandLink39 = NewLink(c1Command33),
			c1CommandLink40 = NewLink(c1Command40),
			c1CommandLink41 = NewLink(c1Command14, true),
			c1CommandLink42 = NewLink(c1Command39));

		c1Command24 = NewCommand("c1Command24", OnWindowLauncherClick);
		c1Command25 = NewCommand("c1Command25", OnPointSelectToolClick);
		c1Command26 = NewCommand("c1Command26", OnProfileToolClick);
		c1Command34 = NewCommand("c1Command34", OnCalibrationClick);
		c1CommandMenu4 = NewMenu("c1CommandMenu4",
			c1CommandLink43 = NewLink(c1Command24),
			c1CommandLink44 = NewLink(c1Command25),
			c1CommandLink45 = NewLink(c1Command26),
			c1CommandLink46 = NewLink(c1Command34, true));

		controlPanelMenu = NewMenu("controlPanelMenu");
		controlPanelMenu.Click += OnControlPanelClick;
		c1Command35 = NewCommand("c1Command35", OnControlPanelHideClick);

		c1Command16 = NewCommand("c1Command16", OnHelpClick);
		c1Command17 = NewCommand("c1Command17", OnWebsiteClick);
		c1Command18 = NewCommand("c1Command18", OnAboutClick);
		c1CommandMenu5 = NewMenu("c1CommandMenu5",
			c1CommandLink47 = NewLink(c1Command16),
			c1CommandLink48 = NewLink(c1Command17),
			c1CommandLink49 = NewLink(c1Command18, true));

		// Two commands the mode update keeps hidden and disabled.
		c1Command15 = NewCommand("c1Command15", null);
		c1Command30 = NewCommand("c1Command30", null);

		foreach (C1Command command in new C1Command[]
		{
			c1Command1, c1Command2, c1Command3, c1Command4, c1Command5, c1Command6, c1Command7, c1Command8,
			c1Command9, c1Command10, c1Command11, c1Command12, c1Command13, c1Command14, c1Command15,
			c1Command16, c1Command17, c1Command18, c1Command24, c1Command25, c1Command26, c1Command29,
			c1Command30, c1Command32, c1Command33, c1Command34, c1Command35, c1Command37, c1Command38,
			c1Command39, c1Command40, importCommand, timelineCommand, c1CommandMenu1, c1CommandMenu2,
			c1CommandMenu3, c1CommandMenu4, c1CommandMenu5, exportMenu, controlPanelMenu
		})
		{
			c1CommandHolder1.Commands.Add(command);
		}
		c1CommandHolder1.Owner = this;

		// 
		// mainToolBar
		// 
		mainToolBar = new C1ToolBar();
		mainToolBar.Name = "mainToolBar";
		mainToolBar.Dock = DockStyle.Top;
		mainToolBar.Height = 28;
		mainToolBar.CommandHolder = c1CommandHolder1;
		mainToolBar.Movable = false;
		mainToolBar.CommandLinks.AddRange(new C1CommandLink[]
		{
			c1CommandLink1 = NewLink(c1CommandMenu1),
			c1CommandLink14 = NewLink(importCommand, true),
			c1CommandLink15 = NewLink(exportMenu),
			c1CommandLink16 = NewLink(c1Command12),
			c1CommandLink17 = NewLink(c1Command13, true),
			c1CommandLink18 = NewLink(timelineCommand),
			c1CommandLink19 = NewLink(c1CommandMenu3, true),
			c1CommandLink20 = NewLink(c1CommandMenu4),
			controlPanelLink = NewLink(controlPanelMenu),
			c1CommandLink21 = NewLink(c1Command35),
			c1CommandLink22 = NewLink(c1CommandMenu5, true),
		});

		// 
		// statusStrip
		// 
		statusLabel1 = new ToolStripStatusLabel { Name = "statusLabel1" };
		statusLabel2 = new ToolStripStatusLabel { Name = "statusLabel2" };
		statusLabel3 = new ToolStripStatusLabel { Name = "statusLabel3" };
		statusLabel4 = new ToolStripStatusLabel { Name = "statusLabel4" };
		progressBar = new ToolStripProgressBar { Name = "progressBar", Visible = false };
		progressLabel = new ToolStripStatusLabel { Name = "progressLabel", Visible = false, Spring = true, TextAlign = ContentAlignment.MiddleLeft };
		statusLabel2.VisibleChanged += OnStatusLabel2VisibleChanged;
		statusLabel4.VisibleChanged += OnStatusLabel4VisibleChanged;
		progressBar.VisibleChanged += OnProgressBarVisibleChanged;
		statusStrip = new StatusStrip();
		statusStrip.Name = "statusStrip";
		statusStrip.Items.AddRange(new ToolStripItem[] { statusLabel1, statusLabel2, statusLabel3, statusLabel4, progressBar, progressLabel });

		taskProgress = new TaskProgressComponent(components);
		taskProgress.StatusLabel = progressLabel;
		taskProgress.ProgressBar = progressBar;

		// 
		// splitContainer1: project information, view settings and the segment list, at the left.
		// 
		projectInfoPanel = new ThemedGridControl { Dock = DockStyle.Fill };
		viewSettingsPanel = new PropertyInspectorView { Dock = DockStyle.Fill };
		segmentListPanel = new CellGridView { Dock = DockStyle.Fill };
		splitterPanel1 = new C1SplitterPanel { Name = "splitterPanel1", Height = 240 };
		splitterPanel1.Controls.Add(projectInfoPanel);
		splitterPanel2 = new C1SplitterPanel { Name = "splitterPanel2", Height = 300 };
		splitterPanel2.Controls.Add(viewSettingsPanel);
		splitterPanel3 = new C1SplitterPanel { Name = "splitterPanel3" };
		splitterPanel3.Controls.Add(segmentListPanel);
		splitContainer1 = new C1SplitContainer { Name = "splitContainer1", Dock = DockStyle.Left, Size = new Size(320, 750) };
		splitContainer1.SuspendLayout();
		splitContainer1.Controls.Add(splitterPanel1);
		splitContainer1.Controls.Add(splitterPanel2);
		splitContainer1.Controls.Add(splitterPanel3);
		splitContainer1.ResumeLayout(false);

		// 
		// splitContainer2: the guide message, the time-range slider and the GL view.
		// 
		messageLabel = new C1SuperLabel { Name = "messageLabel", Dock = DockStyle.Fill };
		rangeSliderPanel = new RangeSliderPanel { Name = "rangeSliderPanel", Dock = DockStyle.Fill };
		glView = new GlViewControl { Name = "glView", Dock = DockStyle.Fill };
		splitterPanel4 = new C1SplitterPanel { Name = "splitterPanel4", Height = 24 };
		splitterPanel4.Controls.Add(messageLabel);
		splitterPanel5 = new C1SplitterPanel { Name = "splitterPanel5", Height = 48 };
		splitterPanel5.Controls.Add(rangeSliderPanel);
		splitterPanel6 = new C1SplitterPanel { Name = "splitterPanel6" };
		splitterPanel6.Controls.Add(glView);
		splitContainer2 = new C1SplitContainer { Name = "splitContainer2", Dock = DockStyle.Fill, Size = new Size(960, 750) };
		splitContainer2.SuspendLayout();
		splitContainer2.Controls.Add(splitterPanel4);
		splitContainer2.Controls.Add(splitterPanel5);
		splitContainer2.Controls.Add(splitterPanel6);
		splitContainer2.ResumeLayout(false);

		// 
		// MainForm
		// 
		AutoScaleMode = AutoScaleMode.Dpi;
		ClientSize = new Size(1280, 800);
		Controls.Add(splitContainer2);
		Controls.Add(splitContainer1);
		Controls.Add(mainToolBar);
		Controls.Add(statusStrip);
		Name = "MainForm";
		Text = Name;
		StartPosition = FormStartPosition.CenterScreen;
		Shown += OnMainFormShown;
		// The shared state outlives the window: it stops listening once the window is closed.
		FormClosed += (sender, e) =>
		{
			AppState2.Notified -= OnAppNotified;
			AppState2.Guide.MessageChanged -= OnMessageChanged;
		};
		ResumeLayout(false);
		PerformLayout();
	}
}
