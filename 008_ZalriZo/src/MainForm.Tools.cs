using System;
using System.Windows.Forms;
using C1.Win.C1Command;

/// <summary>
/// The rest of MainForm: the application notifications it joins to its own handlers and passes
/// on under the names the panels listen for, the start-up project on first show, and the commands
/// that start the view tools, the section windows and the calibration.
/// </summary>
internal partial class MainForm
{
	private void OnAppNotified(object sender, ValueChangedEventArgs e)
	{
		switch (e.Source)
		{
			// The view is set up again for the opened or closed project's points.
			case AppEvent.ProjectOpened:
				OnProjectOpened();
				UpdateControlPanelState();
				AppState2.RaiseNotified(this, AppEvent.DocOpened, null);
				AppState2.RaiseNotified(this, AppEvent.Reset, null);
				break;
			case AppEvent.ProjectClosed:
				UpdateCommandStates(AppState2.Locale.Mode);
				UpdateControlPanelState();
				AppState2.RaiseNotified(this, AppEvent.DocClosed, null);
				AppState2.RaiseNotified(this, AppEvent.Reset, null);
				break;
			// The converted scan makes the project registered.
			case AppEvent.SecondaryScanCreated:
				UpdateCommandStates(AppState2.Locale.Mode);
				UpdateControlPanelState();
				break;
			case AppEvent.FormActivationChanged:
				UpdateControlPanelTopMost((bool)e.Value);
				break;
			// A view setting edited in the panel is saved with the project and shown.
			case AppEvent.InfoProvider:
				AppState2.RaiseNotified(this, AppEvent.DisplaySettingsChanged, null);
				OnRedrawRequested(this, EventArgs.Empty);
				break;
			case AppEvent.RefreshView:
				OnRedrawRequested(this, EventArgs.Empty);
				break;
			case AppEvent.ControlPanelAction:
				StartModeToggleTool();
				break;
			// The settings form's values are kept in the user settings; its timeline colours are
			// display settings, saved and shown as a view setting is.
			case AppEvent.SettingsApplied:
				AppState2.Session.Save();
				AppState2.RaiseNotified(this, AppEvent.DisplaySettingsChanged, null);
				break;
		}
	}

	private void OnMainFormShown(object sender, EventArgs e)
	{
		TryOpenStartupProject();
	}

	private void OnPaletteToolClick(object sender, ClickEventArgs e)
	{
		StartPaletteTool();
	}

	private void OnModeToggleToolClick(object sender, ClickEventArgs e)
	{
		StopActiveTool(true);
		StartModeToggleTool();
	}

	private void OnWindowLauncherClick(object sender, ClickEventArgs e)
	{
		StopActiveTool(true);
		cadHost.StartTool(new WindowLauncher(), null);
	}

	private void OnPointSelectToolClick(object sender, ClickEventArgs e)
	{
		StopActiveTool(true);
		cadHost.StartTool(new PointSelectTool(), null);
	}

	private void OnProfileToolClick(object sender, ClickEventArgs e)
	{
		StopActiveTool(true);
		cadHost.StartTool(new ProfileTool(), null);
	}

	private void OnTileWindowsClick(object sender, ClickEventArgs e)
	{
		AppState2.Config.TileForms();
	}

	private void OnCloseWindowsClick(object sender, ClickEventArgs e)
	{
		AppState2.Config.CloseAllForms();
	}

	/// <summary>
	/// The offsets the calibration finds become the project's mount offsets.
	/// </summary>
	private void OnCalibrationClick(object sender, ClickEventArgs e)
	{
		StopActiveTool(true);
		glView.Canvas.MakeCurrent();

		using (CalibrationForm calibrationView = new CalibrationForm(null))
		{
			if (calibrationView.ShowDialog(this) == DialogResult.OK)
			{
				AppState2.Locale.MountOffsetX = calibrationView.ResultX;
				AppState2.Locale.MountOffsetY = calibrationView.ResultY;
				AppState2.Locale.MountOffsetZ = calibrationView.ResultZ;
				AppState2.RaiseNotified(this, AppEvent.MountOffsetChanged, null);
			}
		}
	}

	/// <summary>
	/// The command host the view hands its key and mouse handlers to; they act on the view
	/// themselves, so the host only keeps them.
	/// </summary>
	private sealed class ViewHandlerHost : DialogForm
	{
		public ViewKeyHandler KeyHandler { get; set; }

		public ViewMouseHandler MouseHandler { get; set; }

		public void Initialize()
		{
		}
	}
}
