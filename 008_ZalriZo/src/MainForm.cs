/*
 * The application's main window. It routes menu clicks, keyboard shortcuts and two private window
 * messages to project, export, CAD-tool and dialog actions. It keeps command enablement and two
 * floating owned windows, a control panel and a timeline navigator, in step with the project's
 * edit mode. Most command handlers first call StopActiveTool, which cancels any running tool,
 * resets timeline playback and commits pending config changes, before they open a modal dialog.
 * Shared application state is read and changed through the static AppState2, and the close
 * sequence shuts down the floating windows and locale before saving layout and logs.
 */
using ZalriZo.Properties;
using C1.Win.C1Command;
using C1.Win.C1SplitContainer;
using C1.Win.C1SuperTooltip;
using C1.Win.C1Themes;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

internal partial class MainForm : ActivationAwareForm, IC1ThemeControl
{
    /// <summary>
    /// Private message ids just above WM_APP (0x8000), so they cannot collide with system messages.
    /// They are posted to this form through TextFormatter.PostMessage and acted on in WndProc.
    /// </summary>
    private const int WM_SHOW_OPTIONS = 32769;
    private const int WM_CHECK_UPDATE = 32770;

    /// <summary>
    /// Floating panel owned by this form. It is toggled by OnControlPanelClick, and its checked
    /// state is mirrored on controlPanelMenu.
    /// </summary>
    private readonly ControlPanelForm controlPanel;
    /// <summary>
    /// Floating timeline window. It is hidden, and timelineCommand unchecked, whenever an editing
    /// tool starts.
    /// </summary>
    private readonly TimelineNavigator timelineNavigator;
    /// <summary>
    /// Recent-project list. It is rebuilt after every AddItem or RemoveItem so the menu links match
    /// the stored list, and it is cleared when the form closes.
    /// </summary>
    private readonly CommandMenuBuilder recentFilesMenu;
    private string baseTitle;
    private IContainer components;
    private C1CommandHolder c1CommandHolder1;
    private C1CommandLink c1CommandLink1;
    private C1ThemeController themeController;
    private RangeSliderPanel rangeSliderPanel;
    private StatusStrip statusStrip;
    private C1SplitContainer splitContainer1;
    private C1SplitterPanel splitterPanel1;
    private C1SplitterPanel splitterPanel2;
    private C1SplitterPanel splitterPanel3;
    private C1SplitContainer splitContainer2;
    private C1SplitterPanel splitterPanel4;
    private C1SplitterPanel splitterPanel5;
    private C1SplitterPanel splitterPanel6;
    private C1SplitContainer splitContainer3;
    private C1SplitterPanel splitterPanel7;
    private C1SplitterPanel splitterPanel8;
    private C1SplitterPanel splitterPanel9;
    private C1Command importCommand;
    private C1CommandMenu c1CommandMenu1;
    private C1Command c1Command1;
    private C1Command c1Command2;
    private C1Command c1Command3;
    private C1Command c1Command4;
    private C1Command c1Command5;
    private C1Command c1Command6;
    private C1Command c1Command7;
    private C1Command c1Command8;
    private C1Command c1Command9;
    private C1Command c1Command10;
    private C1Command c1Command11;
    private C1Command c1Command12;
    private C1Command c1Command13;
    private C1Command c1Command14;
    private C1Command timelineCommand;
    private C1Command c1Command15;
    private C1Command c1Command16;
    private C1CommandLink c1CommandLink2;
    private C1CommandLink c1CommandLink3;
    private C1CommandLink c1CommandLink4;
    private C1CommandLink c1CommandLink5;
    private C1CommandLink c1CommandLink6;
    private C1CommandLink c1CommandLink7;
    private C1CommandLink c1CommandLink8;
    private C1CommandLink c1CommandLink9;
    private C1CommandLink c1CommandLink10;
    private C1CommandLink c1CommandLink11;
    private C1CommandLink c1CommandLink12;
    private C1CommandLink c1CommandLink13;
    private C1CommandLink c1CommandLink14;
    private C1CommandLink c1CommandLink15;
    private C1CommandLink c1CommandLink16;
    private C1CommandLink c1CommandLink17;
    private C1CommandLink c1CommandLink18;
    private GlViewControl glView;
    private C1CommandLink c1CommandLink19;
    private C1Command c1Command17;
    private C1CommandLink c1CommandLink20;
    private C1Command c1Command18;
    private C1CommandLink c1CommandLink21;
    private C1Command c1Command19;
    private C1CommandLink c1CommandLink22;
    private C1Command c1Command20;
    private C1CommandLink c1CommandLink23;
    private C1Command c1Command21;
    private C1CommandMenu exportMenu;
    private ToolStripStatusLabel statusLabel1;
    private ToolStripStatusLabel statusLabel2;
    private ToolStripStatusLabel statusLabel3;
    private ToolStripStatusLabel statusLabel4;
    private C1CommandLink c1CommandLink24;
    private C1Command c1Command22;
    private C1CommandLink c1CommandLink25;
    private C1Command c1Command23;
    private C1CommandLink c1CommandLink26;
    private C1Command c1Command24;
    private C1CommandLink c1CommandLink27;
    private C1Command c1Command25;
    private C1CommandLink c1CommandLink28;
    private C1Command c1Command26;
    private C1Command c1Command27;
    private C1Command c1Command28;
    private C1Command c1Command29;
    private C1Command c1Command30;
    private C1CommandLink c1CommandLink29;
    private C1CommandLink c1CommandLink30;
    private C1CommandLink c1CommandLink31;
    private C1CommandLink c1CommandLink32;
    private C1CommandMenu c1CommandMenu2;
    private C1CommandLink c1CommandLink33;
    private C1CommandLink c1CommandLink34;
    private C1Command c1Command31;
    private ToolStripProgressBar progressBar;
    private ToolStripStatusLabel progressLabel;
    private TaskProgressComponent taskProgress;
    private C1SuperLabel messageLabel;
    private C1CommandMenu c1CommandMenu3;
    private C1CommandLink c1CommandLink35;
    private C1CommandLink c1CommandLink36;
    private C1Command c1Command32;
    private C1CommandLink c1CommandLink37;
    private C1CommandMenu controlPanelMenu;
    private C1CommandLink controlPanelLink;
    private C1CommandLink c1CommandLink38;
    private C1CommandLink c1CommandLink39;
    private C1Command c1Command33;
    private C1Command c1Command34;
    private C1CommandLink c1CommandLink40;
    private C1CommandLink c1CommandLink41;
    private C1Command c1Command35;
    private C1CommandLink c1CommandLink42;
    private C1Command c1Command36;
    private C1Command c1Command37;
    private C1CommandMenu c1CommandMenu4;
    private C1CommandLink c1CommandLink43;
    private C1CommandLink c1CommandLink44;
    private C1CommandLink c1CommandLink45;
    private C1Command c1Command38;
    private C1CommandLink c1CommandLink46;
    private C1CommandMenu c1CommandMenu5;
    private C1CommandLink c1CommandLink47;
    private C1Command c1Command39;
    private C1CommandLink c1CommandLink48;
    private C1Command c1Command40;
    private C1CommandLink c1CommandLink49;
    private C1Command c1Command41;

    /// <summary>
    /// Project path handed in before the form runs. Only TryOpenStartupProject reads it, and it
    /// resets it to null on every path, so a later call never reopens the same file.
    /// </summary>
    internal static string StartupFile
    {
        private get;
        set;
    }

    /// <summary>
    /// Looks up three colours from the theme by resource-keyed names. One goes to the form
    /// background, one to the split container and status strip, and one to the text of every status
    /// label. A null theme returns early and leaves the current colours as they are.
    /// </summary>
    public void ThemeChanged(object theme)
    {
        if (theme == null)
        {
            return;
        }

        C1.Win.C1Themes.C1Theme Theme = theme as C1.Win.C1Themes.C1Theme;
        
        Color color = Theme.GetColor(ResourceStrings.Get(42007));
        this.BackColor = color;

        color = Theme.GetColor(ResourceStrings.Get(42999));
        splitContainer1.BackColor = color;
        statusStrip.BackColor = color;
        
        Color textColor = Theme.GetColor(ResourceStrings.Get(42962));
        progressLabel.ForeColor = textColor;
        messageLabel.ForeColor = textColor;
        statusLabel1.ForeColor = textColor;
        statusLabel2.ForeColor = textColor;
        statusLabel3.ForeColor = textColor;
        statusLabel4.ForeColor = textColor;
    }

    /// <summary>
    /// Acts on the two private messages and then always hands the message to base.WndProc, so
    /// default processing still runs for them.
    /// </summary>
    protected override void WndProc(ref Message m)
    {
        switch (m.Msg)
        {
            case WM_SHOW_OPTIONS:
                OnOptionsClick(null, null);
                break;

            case WM_CHECK_UPDATE:
                UpdateChecker.StartUpdateCheck();
                break;

            default:
                break;
        }

        base.WndProc(ref m);
    }
    
    /// <summary>
    /// Shortcuts get first chance. Only when HandleShortcut returns false does normal command-key
    /// processing, such as menu accelerators, run.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        return (this.HandleShortcut(keyData) || base.ProcessCmdKey(ref msg, keyData));
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        // The designer title is captured once so that OnProjectOpened can prefix the project path
        // without stacking earlier prefixes. For example, "C:\p\a.prj - ZalriZo".
        baseTitle = this.Text;

        // In the UseAltLogo mode the logs are loaded, command states are set from the current mode
        // and ProjectLoaded is raised at once, all under a resource-supplied caption. Otherwise
        // only a null caption is set. OnFormClosed picks the same caption when saving.
        if (AppState2.UseAltLogo)
        {
            LogService.Load(AppState2.AppConfig, 0, null);
            UpdateCommandStates(AppState2.Locale.Mode);
            AppState2.RaiseNotified(this, AppEvent.ProjectLoaded, null);
            LogService.SetCaption(AppState2.AppConfig, ResourceStrings.Get(42928));
        }
        else
        {
            LogService.SetCaption(AppState2.AppConfig, null);
        }
    }

    /// <summary>
    /// Cancels the active tool and disables the tracker, then closes both floating windows before
    /// the locale is shut down.
    /// </summary>
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        base.OnFormClosing(e);

        StopActiveTool(true);

        controlPanel.Close();
        timelineNavigator.Close();

        AppState2.Locale.Shutdown(true);
    }

    /// <summary>
    /// The layout is saved under the form's Name, so it is keyed per form type rather than per
    /// project.
    /// </summary>
    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        recentFilesMenu.Clear();

        AppState2.AppConfig.SaveFormLayout(this, this.Name);
        LogService.SaveAll(AppState2.AppConfig, AppState2.UseAltLogo ? ResourceStrings.Get(42928) : null);

        base.OnFormClosed(e);
    }

    /// <summary>
    /// Returns focus to the main window, hides the panel so it can be shown again later, and
    /// unchecks its menu entry.
    /// </summary>
    private void OnControlPanelClosed(object sender, EventArgs e)
    {
        Focus();

        controlPanel.Hide();
        controlPanelMenu.Checked = false;
    }

    /// <summary>
    /// Null, empty or whitespace-only messages all clear the label instead of showing blank
    /// padding.
    /// </summary>
    private void OnMessageChanged(object sender, DataEventArgs<string> e)
    {
        messageLabel.Text = String.IsNullOrWhiteSpace(e.Value) ? string.Empty : e.Value;
    }
    
    /// <summary>
    /// Records the newly opened project in the recent list and rebuilds the menu with
    /// OnRecentFileClick as the click handler. The title is built from the unprefixed baseTitle, so
    /// repeated opens do not stack paths. Commands are then re-enabled for the project's mode.
    /// </summary>
    private void OnProjectOpened()
    {
        recentFilesMenu.AddItem(AppState2.Locale.ProjectFile);
        recentFilesMenu.Rebuild(new ClickEventHandler(OnRecentFileClick));
        
        Text = AppState2.Locale.ProjectFile + " - " + baseTitle;

        UpdateCommandStates(AppState2.Locale.Mode);
    }

    /// <summary>
    /// Passes false so the tracker's enabled state survives the switch to the palette tool.
    /// </summary>
    private void StartPaletteTool()
    {
        StopActiveTool(false);

        ((CadHost)cadHost).StartTool(new PaletteTool(), null);
    }

    /// <summary>
    /// The panel is only usable outside UseAltLogo mode and when there are at least two layers. For
    /// example, with Layers.Count 1 the menu is disabled. If the panel is open at that moment it is
    /// toggled closed through OnControlPanelClick, which also unchecks the menu.
    /// </summary>
    private void UpdateControlPanelState()
    {
        controlPanelMenu.Enabled = !AppState2.UseAltLogo && AppState2.Locale.Layers.Count > 1;

        if (!controlPanelMenu.Enabled && controlPanel.Visible)
        {
            OnControlPanelClick(null, null);
        }
    }

    /// <summary>
    /// On activation the panel is raised to TopMost only if some form of this application is
    /// active. On deactivation TopMost is dropped only when Form.ActiveForm is null, meaning
    /// another application has focus, so the panel stops floating over it.
    /// </summary>
    private void UpdateControlPanelTopMost(bool activated)
    {
        if (activated)
        {
            if (Form.ActiveForm != null && !controlPanel.TopMost)
            {
                controlPanel.TopMost = true;
            }
        }
        else
        {
            if (Form.ActiveForm == null)
            {
                controlPanel.TopMost = false;
            }
        }
    }

    private void OnRedrawRequested(object sender, EventArgs e)
    {
        cadHost.Viewport.RedrawOverride();
    }
    
    /// <summary>
    /// The progress caption shows and hides together with the bar, and statusLabel4's text is
    /// cleared. Update forces the strip to repaint immediately instead of waiting for the next
    /// paint cycle.
    /// </summary>
    private void OnProgressBarVisibleChanged(object sender, EventArgs e)
    {
        progressLabel.Visible = progressBar.Visible;
        statusLabel4.Text = string.Empty;
        statusStrip.Update();
    }

    private void OnShortcutKeyDown(object sender, KeyEventArgs e)
    {
        e.Handled = HandleShortcut(e.KeyData);
    }

    /// <summary>
    /// Asks for the new project's path and stops if the dialog is cancelled. Choosing the path of
    /// the currently open project shows an error and saves nothing. Otherwise the project is saved
    /// and WM_SHOW_OPTIONS is posted, so WndProc then opens the options dialog.
    /// </summary>
    private void OnNewProjectClick(object sender, ClickEventArgs e)
    {
        StopActiveTool(true);
        
        if (!ProjectFileDialogs.ShowSaveProjectDialog(this, out string dir))
        {
            return;
        }

        if (dir == AppState2.Locale.ProjectFile)
        {
            MessageHelper.ShowError(new string[] { Resources.gjy });
            return;
        }

        ProjectFileDialogs.SaveProject(dir);
        TextFormatter.PostMessage(this, WM_SHOW_OPTIONS);
    }

    /// <summary>
    /// Passes no path, unlike OnRecentFileClick and TryOpenStartupProject, which both supply one.
    /// </summary>
    private void OnOpenProjectClick(object sender, ClickEventArgs e)
    {
        StopActiveTool(true);
        ProjectFileDialogs.OpenProject(this, null);
    }

    /// <summary>
    /// Also reached from WndProc with null arguments, which is harmless because neither argument is
    /// read.
    /// </summary>
    private void OnOptionsClick(object sender, ClickEventArgs e)
    {
        StopActiveTool(true);

        using (OptionsDialog optionsView = new OptionsDialog())
        {
            optionsView.ShowDialog(this);
        }
    }

    /// <summary>
    /// The GL canvas is made current before saving so the snapshot reads from this view's rendering
    /// context. The wait cursor covers only the save itself.
    /// </summary>
    private void OnSaveSnapshotClick(object sender, ClickEventArgs e)
    {
        StopActiveTool(true);
        glView.Canvas.MakeCurrent();

        using (SaveFileDialog saver = new SaveFileDialog())
        {
            saver.Filter = Resources.gmr;

            if (saver.ShowDialog(this) == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;
                glView.SaveSnapshot(saver.FileName);
                Cursor.Current = Cursors.Default;
            }
        }
    }

    private void OnSettingsClick(object sender, ClickEventArgs e)
    {
        StopActiveTool(true);

        using (SettingsForm settingsView = new SettingsForm())
        {
            settingsView.ShowDialog(this);
        }
    }

    /// <summary>
    /// The help file is expected next to the executable with a .chm extension; for example
    /// C:\app\ZalriZo.exe maps to C:\app\ZalriZo.chm. If that file is absent the click does
    /// nothing.
    /// </summary>
    private void OnHelpClick(object sender, ClickEventArgs e)
    {
        string filter = Path.ChangeExtension(Application.ExecutablePath, ".chm");
        if (File.Exists(filter))
        {
            Process.Start(filter);
        }
    }

    private void OnAboutClick(object sender, ClickEventArgs e)
    {
        using (AboutDialog about = new AboutDialog())
        {
            about.ShowDialog(this);
        }
    }

    private void OnExitClick(object sender, ClickEventArgs e)
    {
        Close();
    }

    /// <summary>
    /// The clicked link's text is the project path. A missing file offers to remove the entry, and
    /// only a confirmed removal changes the list and rebuilds the menu.
    /// </summary>
    private void OnRecentFileClick(object sender, ClickEventArgs e)
    {
        StopActiveTool(true);
        
        if (File.Exists(e.CallerLink.Text))
        {
            ProjectFileDialogs.OpenProject(this, e.CallerLink.Text);
        }
        else if (MessageHelper.Confirm(new string[] { Resources.gjo, Resources.gka }))
        {
            recentFilesMenu.RemoveItem(e.CallerLink.Text);
            recentFilesMenu.Rebuild(new ClickEventHandler(OnRecentFileClick));
        }
    }

    /// <summary>
    /// The import command stays checked for as long as the modal import dialog is open, then
    /// reverts.
    /// </summary>
    private void OnImportClick(object sender, ClickEventArgs e)
    {
        StopActiveTool(true);
        glView.Canvas.MakeCurrent();

        importCommand.Checked = true;
        using (FileImportDialog importView = new FileImportDialog())
        {
            importView.ShowDialog(this);
        }
        importCommand.Checked = false;
    }

    /// <summary>
    /// This handler and the two tool starters below share one prelude, run only when the config is
    /// editable: hide the timeline, uncheck its command and disable the tracker. Unlike most
    /// handlers, they do not call StopActiveTool.
    /// </summary>
    private void OnEditClick(object sender, ClickEventArgs e)
    {
        if (AppState2.Config.IsEditable())
        {
            timelineNavigator.Hide();
            timelineCommand.Checked = false;
            AppState2.Tracker.SetEnabled(false);

            AppState2.Config.Edit();
        }
    }

    private void OnStateToggleClick(object sender, ClickEventArgs e)
    {
        if (AppState2.Config.IsEditable())
        {
            timelineNavigator.Hide();
            timelineCommand.Checked = false;
            AppState2.Tracker.SetEnabled(false);

            ((CadHost)cadHost).StartTool(new StateToggleTool(), null);
        }
    }

    private void OnSubviewDragClick(object sender, ClickEventArgs e)
    {
        if (AppState2.Config.IsEditable())
        {
            timelineNavigator.Hide();
            timelineCommand.Checked = false;
            AppState2.Tracker.SetEnabled(false);

            ((CadHost)cadHost).StartTool(new SubviewDragTool(), null);
        }
    }

    private void OnUndoClick(object sender, ClickEventArgs e)
    {
        AppState2.Config.Undo();
    }

    /// <summary>
    /// Toggles the panel. The link's bounds are in mainToolBar coordinates, so the point under the
    /// link's bottom-left corner is converted to screen coordinates; for example (120, 40) on the
    /// toolbar becomes that toolbar point on screen. Show(this) makes the panel owned by this form.
    /// </summary>
    private void OnControlPanelClick(object sender, ClickEventArgs e)
    {
        bool isDialogVisible = controlPanel.Visible;

        if (isDialogVisible)
        {
            controlPanel.Hide();
            controlPanelMenu.Checked = false;
        }
        else
        {
            Point MenuLocation = new Point(controlPanelLink.Bounds.Left, controlPanelLink.Bounds.Bottom);
            controlPanel.Location = mainToolBar.PointToScreen(MenuLocation);
            controlPanel.Show(this);

            controlPanelMenu.Checked = true;
        }
    }

    /// <summary>
    /// Makes sure the panel is visible before asking it to hide itself, so RequestHide always acts
    /// on a shown window.
    /// </summary>
    private void OnControlPanelHideClick(object sender, ClickEventArgs e)
    {
        if (!controlPanel.Visible)
        {
            OnControlPanelClick(sender, e);
        }

        controlPanel.RequestHide();
    }

    private void OnExportZoneClick(object sender, ClickEventArgs e)
    {
        ShowExportDialog(ExportMode.Zone);
    }

    private void OnExportProfileClick(object sender, ClickEventArgs e)
    {
        ShowExportDialog(ExportMode.Profile);
    }

    private void OnExportChainageClick(object sender, ClickEventArgs e)
    {
        ShowExportDialog(ExportMode.Chainage);
    }

    private void OnExportMiscClick(object sender, ClickEventArgs e)
    {
        ShowExportDialog(ExportMode.Misc);
    }

    /// <summary>
    /// Exports the locale's data to the chosen file. Success shows an info message, and any
    /// exception is reported with its message instead of being thrown. The export menu is checked
    /// while the dialog is open.
    /// </summary>
    private void OnExportDataClick(object sender, ClickEventArgs e)
    {
        StopActiveTool(true);

        exportMenu.Checked = true;
        using (SaveFileDialog saver = new SaveFileDialog())
        {
            saver.RestoreDirectory = true;
            saver.Filter = Resources.glg;

            if (saver.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    AppState2.Locale.ExportTo(saver.FileName);
                    MessageHelper.ShowInfo(new string[] { Resources.gjk });
                }
                catch (Exception ex)
                {
                    MessageHelper.ShowError(new string[] { Resources.ghh, ex.Message });
                }
            }
        }
        exportMenu.Checked = false;
    }

    private void OnReportClick(object sender, ClickEventArgs e)
    {
        using (ReportForm reportView = new ReportForm())
        {
            reportView.ShowDialog(this);
        }
    }

    /// <summary>
    /// Opens the resource-supplied target through the shell's default handler.
    /// </summary>
    private void OnWebsiteClick(object sender, ClickEventArgs e)
    {
        Process.Start(ResourceStrings.Get(42889));
    }

    /// <summary>
    /// Refresh failures are shown to the user, and the window stays usable.
    /// </summary>
    private void OnRefreshClick(object sender, ClickEventArgs e)
    {
        try
        {
            AppState2.Locale.Refresh();
        }
        catch (Exception ex)
        {
            MessageHelper.ShowError(new string[] { ex.Message });
        }
    }

    /// <summary>
    /// When shown, the navigator is placed 8 pixels in from the top-left corner of the GL view, in
    /// screen coordinates.
    /// </summary>
    private void OnTimelineClick(object sender, ClickEventArgs e)
    {
        if (timelineNavigator.Visible)
        {
            timelineNavigator.Hide();
            timelineCommand.Checked = false;
        }
        else
        {
            timelineNavigator.Location = glView.PointToScreen(new Point(8, 8));
            timelineNavigator.Show(this);

            timelineCommand.Checked = true;
        }
    }

    /// <summary>
    /// Returns true when a project ends up open or a new one is started. The startup file is tried
    /// first, and File.Exists guards against a null or missing path. Otherwise the recent-files
    /// list dialog decides: NewProject posts WM_SHOW_OPTIONS and returns true, Opened returns true,
    /// and any other result returns false.
    /// </summary>
    private bool TryOpenStartupProject()
    {
        if (File.Exists(StartupFile) && ProjectFileDialogs.OpenProject(null, StartupFile))
        {
            StartupFile = null;
            return true;
        }

        StartupFile = null;

        using (ItemListDialog listView = new ItemListDialog(recentFilesMenu))
        {
            listView.ShowDialog(this);

            switch (listView.Result)
            {
                case ItemListDialog.DialogResultKind.NewProject:
                    TextFormatter.PostMessage(this, WM_SHOW_OPTIONS);
                    return true;

                case ItemListDialog.DialogResultKind.Opened:
                    return true;

                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// F4 and F5 trigger the tracker with true and false respectively, then return false so normal
    /// key processing continues. Every other key goes to the CAD host, whose answer decides whether
    /// the key counts as handled.
    /// </summary>
    private bool HandleShortcut(Keys keyData)
    {
        if (keyData == Keys.F4)
        {
            AppState2.Tracker.Trigger(true);
            return false;
        }

        if (keyData == Keys.F5)
        {
            AppState2.Tracker.Trigger(false);
            return false;
        }

        return ((CadHost)cadHost).SendMessage(ResourceStrings.Get(42877), keyData, false);
    }

    /// <summary>
    /// The order is: cancel the tool, reset playback, then commit the config, so anything left
    /// pending is committed after the tool stops. Pass false to leave the tracker's enabled state
    /// alone.
    /// </summary>
    private void StopActiveTool(bool stopTracker = true)
    {
        ((CadHost)cadHost).CancelTool();
        timelineNavigator.ResetPlayback();
        AppState2.Config.Commit();

        if (stopTracker)
        {
            AppState2.Tracker.SetEnabled(false);
        }
    }

    /// <summary>
    /// Shared by the four export handlers. The export menu stays checked while the modal dialog for
    /// the given mode is open.
    /// </summary>
    private void ShowExportDialog(ExportMode mode)
    {
        StopActiveTool(true);

        exportMenu.Checked = true;
        using (ExportDialog exportView = new ExportDialog(mode))
        {
            exportView.ShowDialog(this);
        }
        exportMenu.Checked = false;
    }

    /// <summary>
    /// Same prelude as the editing handlers, but with no IsEditable check. The control panel is
    /// handed to the tool.
    /// </summary>
    private void StartModeToggleTool()
    {
        timelineNavigator.Hide();
        timelineCommand.Checked = false;
        AppState2.Tracker.SetEnabled(false);

        ((CadHost)cadHost).StartTool(new ModeToggleTool(controlPanel), null);
    }

    /// <summary>
    /// Enablement follows EditMode ordering: import needs more than None, the first group needs at
    /// least Processed, and the second group needs at least Registered. Commands combined with
    /// !UseAltLogo stay disabled in that mode whatever the level. c1Command15 is hidden and
    /// c1Command30 is disabled for every mode.
    /// </summary>
    private void UpdateCommandStates(EditMode mode)
    {
        importCommand.Enabled = mode > EditMode.None;

        bool enabled = mode >= EditMode.Processed;
        c1Command29.Enabled = enabled;
        c1Command33.Enabled = !AppState2.UseAltLogo & enabled;
        c1Command32.Enabled = enabled;
        c1Command37.Enabled = enabled;
        c1Command38.Enabled = enabled;
        c1Command39.Enabled = enabled;
        c1Command40.Enabled = enabled;

        // While disabled, two commands show an explanatory tooltip. Once enabled, the tooltip
        // falls back to the command's own text.
        if (!enabled)
        {
            c1Command29.ToolTipText = c1Command33.ToolTipText = Resources.gjg;
        }
        else
        {
            c1Command29.ToolTipText = c1Command29.Text;
            c1Command33.ToolTipText = c1Command33.Text;
        }

        enabled = mode >= EditMode.Registered;
        c1Command15.Visible = false;
        c1Command25.Enabled = !AppState2.UseAltLogo & enabled;
        c1Command24.Enabled = !AppState2.UseAltLogo & enabled;
        c1Command26.Enabled = !AppState2.UseAltLogo & enabled;
        c1Command34.Enabled = !AppState2.UseAltLogo & enabled;
        c1Command14.Enabled = enabled;
        timelineCommand.Enabled = enabled;
        c1Command30.Enabled = false;
    }

    /// <summary>
    /// Affects only the form's direct child controls; nested controls keep their own Visible
    /// values.
    /// </summary>
    private void HideAllControls()
    {
        foreach (Control control in this.Controls)
        {
            control.Visible = false;
        }
    }

    /// <summary>
    /// Children are made visible between SuspendDrawing and ResumeDrawing so they appear together
    /// rather than one repaint at a time.
    /// </summary>
    private void ShowAllControls()
    {
        TextFormatter.SuspendDrawing(this);

        foreach (Control control in this.Controls)
        {
            control.Visible = true;
        }

        TextFormatter.ResumeDrawing(this);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Paired status labels: statusLabel1 shows and hides with statusLabel2, and statusLabel3 with
    /// statusLabel4 below.
    /// </summary>
    private void OnStatusLabel2VisibleChanged(object sender, EventArgs e)
    {
        statusLabel1.Visible = statusLabel2.Visible;
    }

    private void OnStatusLabel4VisibleChanged(object sender, EventArgs e)
    {
        statusLabel3.Visible = statusLabel4.Visible;
    }

    /// <summary>
    /// Forwards to the timeline toggle. The null arguments are fine because OnTimelineClick does
    /// not read them.
    /// </summary>
    private void OnTimelineRequested(object sender, EventArgs e)
    {
        OnTimelineClick(sender, null);
    }
}
