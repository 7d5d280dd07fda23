using System.Windows.Forms;

/// <summary>
/// File operations of <see cref="DocumentComponent"/>: the file names are asked through a
/// <see cref="FileDialogManager"/> with this component's extension and filter, and the editor
/// does the reading and writing in its <see cref="FileNameRequested"/> handler.
/// </summary>
public partial class DocumentComponent
{
    /// <summary>
    /// Asks whether unsaved changes may be discarded; an unmodified document needs no question.
    /// </summary>
    public bool ConfirmClose()
    {
        if (!this.Modified)
        {
            return true;
        }

        return MessageBox.Show(this.Form, "Discard the changes to " + this.DisplayName + "?", this.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
    }

    /// <summary>
    /// Lets the user pick a file and hands it to the editor; the picked file becomes the current one.
    /// </summary>
    public bool OpenFile(IWin32Window? owner)
    {
        if (!this.ConfirmClose())
        {
            return false;
        }

        using (var dialog = new OpenFileDialog())
        {
            dialog.DefaultExt = this.FileExtension;
            dialog.Filter = this.FileFilter;
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog(owner ?? this.Form) != DialogResult.OK)
            {
                return false;
            }

            this.SetFile(dialog.FileName);
        }

        return true;
    }

    private bool PerformOperation(DocumentComponent.FileOperation operation)
    {
        if (operation == DocumentComponent.FileOperation.New)
        {
            if (!this.Save())
            {
                return false;
            }

            this.Cleared?.Invoke(this, System.EventArgs.Empty);
            return true;
        }

        var files = new FileDialogManager { FileExtension = this.FileExtension, FileFilter = this.FileFilter };
        if (!files.ShowSaveDialog(this.Form, out string fileName))
        {
            return false;
        }

        if (operation == DocumentComponent.FileOperation.Export)
        {
            this.FileNameRequested?.Invoke(this, new FileNameEventArgs(fileName));
            return true;
        }

        this.SetFile(fileName);
        return true;
    }

    /// <summary>
    /// The editor reads or writes the file in its FileNameRequested handler; the file then is the
    /// current, unmodified document.
    /// </summary>
    private void SetFile(string fileName)
    {
        this.FileNameRequested?.Invoke(this, new FileNameEventArgs(fileName));
        this.FilePath = fileName;
        this.Modified = false;
        this.FileNameChanged?.Invoke(this, new FileNameEventArgs(fileName));
    }
}
