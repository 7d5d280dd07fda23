/*
 * Builds a fixed-size about dialog whose labels and icon are filled from the executing assembly
 * and resources once the controls exist; OK both accepts and cancels it.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ZalriZo.Properties;

/// <summary>
/// The about box: the program's icon, its version (as the start page writes it) and its
/// copyright, closed with OK.
/// </summary>
internal class AboutDialog : ActivationAwareForm
{
	private PictureBox iconPictureBox;
	private Label versionLabel;
	private Label copyrightLabel;
	private Button okButton;

	internal AboutDialog()
	{
		// Must run first: it creates the labels and picture box the lines below write to, which
		// would otherwise be null.
		InitializeComponent();

		Assembly assembly = Assembly.GetExecutingAssembly();
		Version version = assembly.GetName().Version;
		// Only Major, Minor and Build are shown, each joined by Resources.gjq; Revision is left
		// out.
		versionLabel.Text = Resources.PelbedorTdotVer + version.Major + Resources.gjq + version.Minor + Resources.gjq + version.Build;
		AssemblyCopyrightAttribute copyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute));
		copyrightLabel.Text = copyright?.Copyright ?? string.Empty;
		iconPictureBox.Image = ImageResources.__nd3bff2f46df9d97c71c9e1e2().ToBitmap();
	}

	private void InitializeComponent()
	{
		iconPictureBox = new PictureBox { Name = "iconPictureBox", Location = new Point(12, 12), Size = new Size(48, 48), SizeMode = PictureBoxSizeMode.CenterImage };
		versionLabel = new Label { Name = "versionLabel", Location = new Point(72, 16), AutoSize = true };
		copyrightLabel = new Label { Name = "copyrightLabel", Location = new Point(72, 40), AutoSize = true };
		okButton = new Button { Name = "okButton", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(232, 76), Size = new Size(80, 26) };
		SuspendLayout();
		AcceptButton = okButton;
		CancelButton = okButton;
		ClientSize = new Size(324, 114);
		Controls.AddRange(new Control[] { iconPictureBox, versionLabel, copyrightLabel, okButton });
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "AboutDialog";
		Text = Name;
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ResumeLayout(false);
		PerformLayout();
	}
}
