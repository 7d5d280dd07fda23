using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Stores a document made of a few header lines followed by free text.
/// </summary>
public class TextDocument
{
    private string filePath;
    private string title;
    private string author;
    private string notes;
    private string revision;
    private string content;
    /// <summary>
    /// Only the path is set here; every other field stays null until Load fills it.
    /// </summary>
    internal TextDocument(string filePath) =>
        this.FilePath = filePath;

    /// <summary>
    /// The document has no path; FilePath must be set before Save or writing fails.
    /// </summary>
    internal TextDocument(string title, string revision)
    {
        this.Title = title;
        this.Revision = revision;
    }

    /// <summary>
    /// Gets or sets the file name.
    /// </summary>
    public string FilePath
    {
        get => filePath;

        set => filePath = value;
    }

    /// <summary>
    /// Gets the title.
    /// </summary>
    public string Title
    {
        get => title;

        private set => title = value;
    }

    /// <summary>
    /// Gets or sets the author.
    /// </summary>
    public string Author
    {
        get => this.author;

        set => this.author = value;
    }

    /// <summary>
    /// Gets or sets the notes.
    /// </summary>
    public string Notes
    {
        get => this.notes;

        set => this.notes = value;
    }

    /// <summary>
    /// Gets the revision.
    /// </summary>
    public string Revision
    {
        get => this.revision;

        private set => this.revision = value;
    }

    /// <summary>
    /// Gets or sets the free text content.
    /// </summary>
    public string Content
    {
        get => this.content;

        set => this.content = value;
    }

    /// <summary>
    /// Returns the string representation of this instance.
    /// </summary>
    /// <returns>The string representation of this instance.</returns>
    public override string ToString()
    {
        // The layout is four header lines then the content. AppendLine uses Environment.NewLine,
        // the same separator Load splits on. A null header still writes an empty line, so the
        // content always starts on the fifth line.
        var builder = new StringBuilder();
        builder.AppendLine(this.Title);
        builder.AppendLine(this.Author);
        builder.AppendLine(this.Notes);
        builder.AppendLine(this.Revision);
        builder.Append(this.Content);
#pragma warning disable CS8603 // Possible null reference return.
        return builder.ToString();
#pragma warning restore CS8603 // Possible null reference return.
    }

    /// <summary>
    /// Loads an existing file.
    /// </summary>
    /// <param name="fileName">The filename of the file to load.</param>
    /// <returns>The loaded document.</returns>
    public static TextDocument Load(string fileName)
    {
        string text = File.ReadAllText(fileName);
        var document = new TextDocument(fileName);
        // Only Environment.NewLine separates lines. A file with bare LF endings becomes a single
        // line and ends up entirely in Title. Split never returns an empty array, so at least
        // Title is always set, possibly to an empty string.
        var lines = text.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
        if (lines.Length > 0)
        {
            document.Title = lines[0];
        }

        if (lines.Length > 1)
        {
            document.Author = lines[1];
        }

        if (lines.Length > 2)
        {
            document.Notes = lines[2];
        }

        if (lines.Length > 3)
        {
            document.Revision = lines[3];
        }

        if (lines.Length > 4)
        {
            // Content lines are joined with a newline between them, not after the last one. Content
            // "body" saved as "T\r\nA\r\nN\r\nR\r\nbody" loads back as "body". With four or fewer
            // lines Content stays null.
            for (int index = 4; index < lines.Length; index++)
            {
                document.Content += (index > 4 ? Environment.NewLine : string.Empty) + lines[index];
            }
        }

        // Only Author and Notes get a fallback when missing or empty; Title and Revision keep
        // whatever was read.
        if (string.IsNullOrEmpty(document.Author))
        {
            document.Author = ResourceStrings.a(7428);
        }

        if (string.IsNullOrEmpty(document.Notes))
        {
            document.Notes = ResourceStrings.a(7428);
        }

        return document;
    }

    /// <summary>
    /// Saves this document to its file.
    /// <para>
    /// If the file does not exist, a new one is created.
    /// </para>
    /// </summary>
    public void Save() =>
        File.WriteAllText(this.FilePath, this.ToString());
}

/// <summary>
/// Provides file dialogs for saving and opening files.
/// </summary>
/// <remarks>
/// The <see cref="FileDialogManager"/> class defines properties and operations aimed at the access of files.
/// </remarks>
public partial class FileDialogManager
{
    /// <summary>
    /// Occurs after a file was saved or opened.
    /// </summary>
    public event EventHandler<FileScaleEventArgs>? FileSaved;

    /// <summary>
    /// Gets or sets the initial zoom value.
    /// </summary>
    public float DefaultScale
    {
        get => this.defaultScale;
        set => this.defaultScale = value;
    }

    /// <summary>
    /// Gets or sets the default name.
    /// </summary>
    public string DefaultName
    {
        get => this.defaultName;
        set => this.defaultName = value;
    }

    /// <summary>
    /// Gets or sets the default extension.
    /// </summary>
    public string FileExtension
    {
        get => this.fileExtension;
        set => this.fileExtension = value;
    }

    /// <summary>
    /// Gets or sets the filter used on file type selection.
    /// </summary>
    public string FileFilter
    {
        get => this.fileFilter;
        set => this.fileFilter = value;
    }

    private float defaultScale = 1.0f;
    private string defaultName = ResourceStrings.a(7415);
    private string fileExtension = ResourceStrings.a(7532);
    private string fileFilter = ResourceStrings.a(7528);

    /// <summary>
    /// Prompts the user for a new target file name with the specified window owner.
    /// </summary>
    /// <param name="owner">The window that owns the dialog.</param>
    /// <param name="fileName">If this method returns <see langword="true"/> the name of the newly selected file.</param>
    /// <returns><see langword="true"/> if the file was selected; otherwise, <see langword="false"/> .</returns>
    public bool ShowSaveDialog(IWin32Window owner, out string fileName)
    {
        // Callers get an empty string, never null, when the dialog is cancelled.
        fileName = string.Empty;
        using (var dialog = new SaveFileDialog())
        {
            dialog.DefaultExt = this.FileExtension;
            dialog.Filter = this.FileFilter;
            // Restores the process's current directory after the dialog, so later relative paths
            // are unaffected by where the user browsed.
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog(owner) == DialogResult.OK)
            {
                fileName = dialog.FileName;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Attempts to save a file specified by name.
    /// This uses the default zoom factor.
    /// </summary>
    /// <param name="fileName">The filename.</param>
    public bool SaveFile(string fileName)
    {
        // FileSaved is raised only after a successful write.
        if (!this.WriteFile(fileName))
        {
            return false;
        }

        // A save carries no zoom of its own, so subscribers receive DefaultScale.
        this.FileSaved?.Invoke(this, new FileScaleEventArgs(fileName, this.DefaultScale));
        return true;
    }

    /// <summary>
    /// Attempts to open a file.
    /// If the name is specified, it will open directly; otherwise a
    /// dialog is shown.
    /// </summary>
    /// <param name="owner">The window that owns the dialog (optional).</param>
    /// <param name="fileName">The filename (optional).</param>
    /// <remarks>
    /// Opens the specified file or if no file specified it lets the user pickup one first, then opens the file that was picked.
    /// </remarks>
    public bool OpenFile(IWin32Window owner, string fileName)
    {
        float scale;
        // Null and empty are both treated as "ask the user"; a cancelled dialog returns false
        // without reading anything.
        if (string.IsNullOrEmpty(fileName))
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = this.FileFilter;
                dialog.RestoreDirectory = true;
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                {
                    return false;
                }

                fileName = dialog.FileName;
            }
        }

        if (!this.ReadFile(fileName, out scale))
        {
            return false;
        }

        // Despite its name, FileSaved is also raised after opening, carrying the zoom read from
        // the file.
        this.FileSaved?.Invoke(this, new FileScaleEventArgs(fileName, scale));
        return true;
    }
}

/// <summary>
/// Specifies custom save level attributes.
/// </summary>
/// <remarks>
/// The setting specifications will be associated with the corresponding property (a user setting) of the assembly you are developing.
/// </remarks>
[AttributeUsage(AttributeTargets.Property)]
public sealed class SettingAttribute : Attribute
{
    private readonly string name;
    private readonly TelneTo.Document.MSettingSaveLevels saveLevel;

    /// <summary>
    /// Initializes a new instance of the <see cref="SettingAttribute"/> class.
    /// </summary>
    /// <param name="name">The property name for the setting. In other words, the name you want to display.</param>
    public SettingAttribute(string name)
    {
        this.name = name;
        // Without an explicit level, a setting is saved at Document level.
        this.saveLevel = TelneTo.Document.MSettingSaveLevels.Document;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SettingAttribute"/> class.
    /// </summary>
    /// <param name="name">The property name for the setting. In other words, the name you want to display.</param>
    /// <param name="saveLevel">Specifies the save level for the property.</param>
    public SettingAttribute(string name, TelneTo.Document.MSettingSaveLevels saveLevel)
    {
        this.name = name;
        this.saveLevel = saveLevel;
    }

    /// <summary>
    /// Gets the property name for the setting.
    /// </summary>
    /// <value>
    /// The property name for the setting.
    /// </value>
    public string Name =>
        this.name;

    /// <summary>
    /// Gets the save level for the property.
    /// </summary>
    /// <value>
    /// The save level for the property.
    /// </value>
    public TelneTo.Document.MSettingSaveLevels SaveLevel =>
        this.saveLevel;
}
