using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriZo.Data;

/// <summary>
/// The report's header fields (ReportSettings) for the open project, edited in a property grid.
/// A project without its own report file starts from the fields the user saved last (Settings2
/// RsSaveParams); OK writes the project's file and keeps the fields for the next project.
/// </summary>
internal class ReportSettingsDialog : ActivationAwareForm
{
    private readonly ReportSettings settings;
    private readonly System.Windows.Forms.PropertyGrid grid;
    private readonly C1.Win.C1Input.C1Button okButton;
    private readonly C1.Win.C1Input.C1Button cancelButton;

    internal ReportSettingsDialog()
    {
        settings = ReportSettings.Load(AppState2.AppPaths.ReportSettingsPath, AppState2.Session.RsSaveParams);
        grid = new System.Windows.Forms.PropertyGrid { Name = "grid", Location = new Point(12, 12), Size = new Size(420, 440), ToolbarVisible = false, SelectedObject = settings };
        okButton = new C1.Win.C1Input.C1Button { Name = "okButton", Text = "okButton", DialogResult = DialogResult.OK, Location = new Point(252, 462), Size = new Size(86, 28) };
        cancelButton = new C1.Win.C1Input.C1Button { Name = "cancelButton", Text = "cancelButton", DialogResult = DialogResult.Cancel, Location = new Point(346, 462), Size = new Size(86, 28) };
        okButton.Click += OnOkButtonClick;
        AcceptButton = okButton;
        CancelButton = cancelButton;
        ClientSize = new Size(444, 502);
        Controls.Add(grid);
        Controls.Add(okButton);
        Controls.Add(cancelButton);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "ReportSettingsDialog";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
    }

    private void OnOkButtonClick(object sender, EventArgs e)
    {
        settings.Save(AppState2.AppPaths.ReportSettingsPath);
        AppState2.Session.RsSaveParams = settings.BuildSummary();
        AppState2.Session.Save();
    }
}
