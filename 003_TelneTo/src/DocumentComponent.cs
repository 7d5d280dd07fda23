using System;
using System.Windows.Forms;

/// <summary>
/// Manages the document state of the main form of the application.
/// </summary>
/// <remarks>
/// This <see cref="System.ComponentModel.Component"/> keeps track of the current file path and of the modified flag.
/// <para>
/// It reflects them in the title of the main form and can register the file type association.
/// </para>
/// </remarks>
public partial class DocumentComponent : System.ComponentModel.Component, System.ComponentModel.ISupportInitialize
{
    private bool modified;
    private string? filePath;
    private System.Windows.Forms.Form? form;
    private string fileExtension = ResourceStrings.a(7532);
    private string? fileDescription;
    private string fileFilter = ResourceStrings.a(7528);
    private bool registerAssociation;
    private string productName;
    private bool readOnly;

    public DocumentComponent(System.ComponentModel.IContainer container)
    {
        this.ProductName = Application.ProductName;
        var owner = container;
        if (!(owner is null))
        {
            owner.Add(this);
        }
    }

    /// <summary>
    /// Occurs before the current document is reset by <see cref="Save"/>.
    /// </summary>
    /// <remarks>
    /// A handler can cancel the operation by setting <see cref="System.ComponentModel.CancelEventArgs.Cancel"/>.
    /// </remarks>
    public event EventHandler<System.ComponentModel.CancelEventArgs>? Saving;

    /// <summary>
    /// Occurs when the file name changes.
    /// </summary>
    public event EventHandler<FileNameEventArgs>? FileNameChanged;

    /// <summary>
    /// Occurs when a file name is requested.
    /// </summary>
    public event EventHandler<FileNameEventArgs>? FileNameRequested;

    /// <summary>
    /// Occurs after the current document was reset by <see cref="Save"/>.
    /// </summary>
    public event EventHandler Saved;

    /// <summary>
    /// Occurs when the document is cleared.
    /// </summary>
    public event EventHandler Cleared;

    /// <summary>
    /// Occurs when the <see cref="Modified"/> flag changes.
    /// </summary>
    public event EventHandler ModifiedChanged;

    /// <summary>
    /// Gets or sets the file extension used for the file type association.
    /// </summary>
    /// <value>
    /// The file extension, without the leading dot.
    /// </value>
    public string FileExtension
    {
        get => this.fileExtension;
        set => this.fileExtension = value;
    }

    /// <summary>
    /// Gets or sets the description of the registered file type.
    /// </summary>
    /// <remarks>
    /// This property is used only if <see cref="RegisterAssociation"/> is <see langword="true"/>.
    /// </remarks>
    [System.ComponentModel.DefaultValue(null)]
    public string? FileDescription
    {
        get => this.fileDescription;
        set => this.fileDescription = value;
    }

    /// <summary>
    /// Gets or sets the filter used on file type selection.
    /// </summary>
    public string FileFilter
    {
        get => this.fileFilter;
        set => this.fileFilter = value;
    }

    /// <summary>
    /// Gets or sets a value indicating whether the file type association should be registered at initialization.
    /// </summary>
    /// <value>
    /// <see langword="true"/> if the file type association should be registered;
    /// otherwise, <see langword="false"/>.
    /// The default is <see langword="false"/>.
    /// </value>
    [System.ComponentModel.DefaultValue(false)]
    public bool RegisterAssociation
    {
        get => this.registerAssociation;
        set => this.registerAssociation = value;
    }

    /// <summary>
    /// Gets or sets a value indicating whether the file is not saved to disk.
    /// </summary>
    /// <value>
    /// <see langword="true"/> if the file is not saved; otherwise, <see langword="false"/>.
    /// The default is <see langword="false"/>.
    /// </value>
    /// <remarks>
    /// This property indicates whether a file has unsaved data. When it changes, the title of the main form is updated.
    /// </remarks>
    [System.ComponentModel.DefaultValue(false)]
    [System.ComponentModel.Browsable(false)]
    public bool Modified
    {
        // The stored value and ModifiedChanged come before the title refresh, so handlers already
        // see the new flag but the old title. Setting the current value again raises nothing and
        // leaves the title alone.
        get => this.modified;
        set
        {
            bool previous = this.modified;
            if (previous != value)
            {
                this.modified = value;
                var handler = this.ModifiedChanged;
                if (!(handler is null))
                {
                    handler(this, EventArgs.Empty);
                }
            }

            if (previous != value)
            {
                this.UpdateTitle();
            }
        }
    }

    /// <summary>
    /// Gets or sets the path to the currently open file.
    /// </summary>
    /// <value>
    /// The path of the currently open file, or <see langword="null"/> if there is no file open.
    /// </value>
    [System.ComponentModel.DefaultValue(null)]
    [System.ComponentModel.Browsable(false)]
    public string? FilePath
    {
        get => this.filePath;
        set
        {
            // String inequality compares values, so assigning an equal path is a no-op. Null and
            // an empty string count as different, and switching between them refreshes the title.
            bool changed = this.filePath != value;
            if (changed)
            {
                this.filePath = value;
            }

            if (changed)
            {
                this.UpdateTitle();
            }
        }
    }

    /// <summary>
    /// Gets or sets the common title to use for application windows.
    /// </summary>
    /// <value>
    /// The default title used for application windows.
    /// The default is <see cref="Application.ProductName"/>.
    /// </value>
    [System.ComponentModel.DefaultValue(null)]
    public string ProductName
    {
        get => this.productName;
        set => this.productName = value;
    }

    /// <summary>
    /// Gets or sets a value indicating whether the document is read-only.
    /// </summary>
    /// <value>
    /// The default is <see langword="false"/>.
    /// </value>
    [System.ComponentModel.DefaultValue(false)]
    public bool ReadOnly
    {
        get => this.readOnly;
        set => this.readOnly = value;
    }

    /// <summary>
    /// Gets or sets the main form of the application
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public System.Windows.Forms.Form? Form
    {
        // At run time this returns only what was assigned. In design mode it falls back to the
        // designer host's root form and caches it in the field, bypassing the setter, so no Load
        // or Closing handlers are attached to it.
        get =>
            this.form ??
            (this.DesignMode ?
                this.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) is System.ComponentModel.Design.IDesignerHost { } host ?
                    this.form = host.RootComponent as System.Windows.Forms.Form
                    : null
                : null);

        set
        {
            // Handlers are detached before the field is replaced, so a previous form stops driving
            // this component. Re-assigning the same form leaves exactly one subscription.
            if (!(this.form is null))
            {
                this.form.Load -= new EventHandler(this.OnFormLoad);
                this.form.Closing -= new System.ComponentModel.CancelEventHandler(this.OnFormClosing);
            }

            this.form = value;
            if (!(this.form is null))
            {
                this.form.Load += new EventHandler(this.OnFormLoad);
                this.form.Closing += new System.ComponentModel.CancelEventHandler(this.OnFormClosing);
            }

            // Runs even when the new form is null; UpdateTitle then returns without doing
            // anything.
            this.UpdateTitle();
        }
    }

    private string DefaultFileName =>
        "TelneTo" + this.FileExtension;

    /// <summary>
    /// An empty path is treated like no file, so the title shows the default name instead of an
    /// empty string.
    /// </summary>
    private string DisplayName =>
#pragma warning disable CS8602 // Dereference of a possibly null reference.
        System.IO.Path.GetFileName(string.IsNullOrEmpty(this.filePath) ? this.DefaultFileName : this.filePath);
#pragma warning restore CS8602 // Dereference of a possibly null reference.

    /// <summary>
    /// Initiates the call to <see cref="System.ComponentModel.ISupportInitialize.BeginInit"/>.
    /// </summary>
    /// <seealso cref="System.ComponentModel.ISupportInitialize"/>.
    public void BeginInit()
    {
    }

    /// <summary>
    /// Initiates the call to <see cref="System.ComponentModel.ISupportInitialize.EndInit"/>.
    /// </summary>
    /// <seealso cref="System.ComponentModel.ISupportInitialize"/>
    public void EndInit()
    {
        // Registration happens before Save, so it still runs when ConfirmClose or a Saving handler
        // cancels the reset.
        this.RegisterFileType();
        this.Save();
    }

    /// <summary>
    /// Resets the current document after confirmation.
    /// </summary>
    /// <remarks>
    /// The <see cref="Saving"/> event is raised first and may cancel the operation.
    /// Otherwise the <see cref="Modified"/> flag is cleared, the <see cref="FilePath"/> is reset
    /// and the <see cref="Saved"/> event is raised.
    /// </remarks>
    /// <returns><see langword="true"/> if the document was reset; otherwise, <see langword="false"/>.</returns>
    public bool Save()
    {
        // The user is asked first; if this declines, Saving is never raised.
        if (!this.ConfirmClose())
        {
            return false;
        }

        if (!(this.Saving is null))
        {
            var args = new System.ComponentModel.CancelEventArgs();
            // Every subscriber shares one args instance, so any handler setting Cancel stops the
            // reset.
            this.Saving(this, args);
            if (args.Cancel)
            {
                return false;
            }
        }

        // The flag is cleared before the path, so the title may be rebuilt twice. Saved is raised
        // only after both are reset.
        this.Modified = false;
        this.FilePath = null;

        var handler = this.Saved;
        if (!(handler is null))
        {
            handler(this, EventArgs.Empty);
        }

        return true;
    }

    /// <summary>
    /// Opens a file in the associated editor.
    /// </summary>
    /// <remarks>
    /// This is equivalent to calling <see cref="OpenFile(System.Windows.Forms.IWin32Window)"/> with <see langword="null"/>.
    /// </remarks>
    public bool OpenFile() =>
        this.OpenFile((System.Windows.Forms.IWin32Window?)null);

    /// <summary>
    /// Creates a new document in the associated editor.
    /// </summary>
    public bool NewFile() =>
        this.PerformOperation(DocumentComponent.FileOperation.New);

    /// <summary>
    /// Saves the file in the associated editor under a new name.
    /// </summary>
    public bool SaveAs() =>
        this.PerformOperation(DocumentComponent.FileOperation.SaveAs);

    /// <summary>
    /// Exports the file in the associated editor.
    /// </summary>
    public bool Export() =>
        this.PerformOperation(DocumentComponent.FileOperation.Export);
    private enum FileOperation : int
    {
        New,
        SaveAs,
        Export
    }

    /// <summary>
    /// Updates the title of the main form to reflect the current <see cref="FilePath"/> and <see cref="Modified"/> properties.
    /// </summary>
    public void UpdateTitle()
    {
        if (this.form is null)
        {
            return;
        }

        // The title is display name, a marker only when modified, a separator, then the product
        // name. For example, a path ending in "\docs\a.txt" contributes just "a.txt".
        this.form.Text = this.DisplayName + (this.Modified ? ResourceStrings.a(7474) : string.Empty) + ResourceStrings.a(7484) + this.ProductName;
    }

    private void OnFormLoad(object sender, EventArgs e) =>
        this.UpdateTitle();

    private void OnFormClosing(object? sender, System.ComponentModel.CancelEventArgs e)
    {
        // A close already cancelled by another handler is left alone, so the user is not prompted
        // for nothing.
        if (e.Cancel)
        {
            return;
        }

        // Cancelling here keeps the form open when the user declines to discard changes.
        if (!this.ConfirmClose())
        {
            e.Cancel = true;
        }
    }

    private void RegisterFileType()
    {
        // Nothing touches the registry unless the association is requested and an extension is
        // set.
        if (this.RegisterAssociation is false || string.IsNullOrEmpty(this.FileExtension))
        {
            return;
        }

        // Writing under HKEY_CLASSES_ROOT without sufficient rights throws
        // UnauthorizedAccessException. That case is ignored so initialization continues; any other
        // exception propagates.
        try
        {
#pragma warning disable CS8602 // Dereference of a possibly null reference.
            // For an extension "msf" this gives key ".msf" pointing to program id "msffile".
            string progId = this.FileExtension + "file";
            using (Microsoft.Win32.RegistryKey extensionKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey("." + this.FileExtension))
            {
                extensionKey.SetValue(null, progId);
            }

            // The description is optional. Without it the program id key is still created
            // implicitly by the command path below.
            if (!string.IsNullOrEmpty(this.FileDescription))
            {
                using (Microsoft.Win32.RegistryKey progIdKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(progId))
                {
                    progIdKey.SetValue(null, this.FileDescription);
                }
            }

            string commandPath = progId + @"\shell\open\command";
            using (Microsoft.Win32.RegistryKey commandKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(commandPath))
            {
                // The shell replaces %1 with the opened file's path. Both parts are quoted so
                // paths containing spaces stay one argument.
                commandKey.SetValue(null, $"\"{System.Windows.Forms.Application.ExecutablePath}\" \"%1\"");
            }
#pragma warning restore CS8602 // Dereference of a possibly null reference.
        }
        catch (System.UnauthorizedAccessException)
        {
        }
    }
}

/// <summary>
/// Provides data for the events which concern a specific file.
/// </summary>
public class FileNameEventArgs : System.EventArgs
{
    private readonly string fileName;
    /// <summary>
    /// Only code in this assembly can create these args; subscribers just read them.
    /// </summary>
    internal FileNameEventArgs(string fileName) =>
        this.fileName = fileName;

    /// <summary>
    /// Gets the path to the file.
    /// </summary>
    public string FileName =>
        this.fileName;
}

/// <summary>
/// Provides data for the events which concern a specific file at a specific zoom.
/// </summary>
public class FileScaleEventArgs : System.EventArgs
{
    private readonly string fileName;
    private readonly float scale;
    internal FileScaleEventArgs(string fileName, float scale)
    {
        this.fileName = fileName;
        this.scale = scale;
    }

    /// <summary>
    /// Gets the path to the file.
    /// </summary>
    public string FileName =>
        this.fileName;

    /// <summary>
    /// Gets the current zoom of the file.
    /// </summary>
    public float Scale =>
        this.scale;
}
