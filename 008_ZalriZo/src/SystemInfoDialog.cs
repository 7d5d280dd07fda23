using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Shows the system the program runs on: operating system, runtime, processors, memory and the
/// program's own version, as read-only text that can be copied.
/// </summary>
internal sealed class SystemInfoDialog : Form
{
    private readonly TextBox infoText;
    private readonly Button closeButton;

    public SystemInfoDialog()
    {
        infoText = new TextBox();
        closeButton = new Button();
        SuspendLayout();
        infoText.Multiline = true;
        infoText.ReadOnly = true;
        infoText.ScrollBars = ScrollBars.Vertical;
        infoText.Dock = DockStyle.Fill;
        infoText.Name = "infoText";
        infoText.Text = Describe();
        closeButton.Dock = DockStyle.Bottom;
        closeButton.DialogResult = DialogResult.OK;
        closeButton.Name = "closeButton";
        closeButton.Text = "OK";
        ClientSize = new System.Drawing.Size(420, 240);
        Controls.Add(infoText);
        Controls.Add(closeButton);
        AcceptButton = closeButton;
        CancelButton = closeButton;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Name = "SystemInfoDialog";
        Text = Application.ProductName;
        ResumeLayout(false);
    }

    /// <summary>
    /// One "name: value" line per item.
    /// </summary>
    internal static string Describe()
    {
        StringBuilder text = new StringBuilder();
        text.AppendLine(Application.ProductName + " " + Application.ProductVersion);
        text.AppendLine("OSVersion: " + Environment.OSVersion);
        text.AppendLine("Is64BitOperatingSystem: " + Environment.Is64BitOperatingSystem);
        text.AppendLine("Is64BitProcess: " + Environment.Is64BitProcess);
        text.AppendLine("Version: " + Environment.Version);
        text.AppendLine("ProcessorCount: " + Environment.ProcessorCount);
        using (Process process = Process.GetCurrentProcess())
            text.AppendLine("WorkingSet: " + (process.WorkingSet64 / (1024 * 1024)) + " MB");
        return text.ToString();
    }
}
