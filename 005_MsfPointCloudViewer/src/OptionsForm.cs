using System.Windows.Forms;

/// <summary>
/// Options dialog.
/// </summary>
internal partial class OptionsForm : Form
{
    /// <summary>
    /// Selected index.
    /// </summary>
    private int m_selectedIndex;
    private System.ComponentModel.IContainer components;
    private C1.Win.C1Themes.C1ThemeController themeController;
    private C1.Win.C1Input.C1Button buttonOk;
    private C1.Win.C1Input.C1Button buttonDefaultRecover;

    /// <summary>
    /// Creates a new instance of the OptionsForm.
    /// </summary>
    internal OptionsForm()
    {
        InitializeComponent();
        // The placeholder depends on AppHub.CurrentFile being "ja", not on the UI culture.
        this.comboBoxFrame.Placeholder = AppHub.CurrentFile == "ja" ? "(default)" : string.Empty;
    }

    /// <summary>
    /// Index chosen by the user.
    /// </summary>
    internal int SelectedIndex
    {
        get { return m_selectedIndex; }
        set { m_selectedIndex = value; }
    }
    /// <summary>
    /// Handler for OK button click. Keeps the selected index.
    /// </summary>
    /// <param name="sender">Event source.</param>
    /// <param name="e">Event information.</param>
    private void buttonOk_Click(object sender, System.EventArgs e)
    {
        // The index is kept only on OK, so closing the dialog any other way leaves the previous
        // value.
        this.SelectedIndex = this.comboBoxFrame.SelectedIndex;
    }
    /// <summary>
    /// Enables the default button unless the first entry is selected.
    /// </summary>
    private void comboBoxFrame_DropDownClosed(object sender, C1.Win.C1Input.DropDownClosedEventArgs e)
    {
        // The default button stays enabled for any index except 0, including -1 when nothing is
        // selected.
        this.buttonDefaultRecover.Enabled = this.comboBoxFrame.SelectedIndex != 0;
    }
    /// <summary>
    /// Releases the resources in use.
    /// </summary>
    /// <param name="disposing">True releases managed and unmanaged resources, 
    /// false releases only unmanaged resources.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
