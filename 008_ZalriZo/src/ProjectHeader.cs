/*
 * Holds four text values for a project header and stores them as a plain text file with one value
 * per line, in the order Title, Version, Author, Notes. ToString builds that text and Save writes
 * it unchanged. Load reads the values back by position.
 */
using System.IO;
using System.Text;

class ProjectHeader
{
    private string _title;
    private string _version;
    private string _author;
    private string _notes;

    internal string Title
    {
        get { return _title; }
        set { _title = value; }
    }

    internal string Version
    {
        get { return _version; }
        set { _version = value; }
    }

    internal string Author
    {
        get { return _author; }
        set { _author = value; }
    }

    internal string Notes
    {
        get { return _notes; }
        set { _notes = value; }
    }

    /// <summary>
    /// A null property still gets its own line, because AppendLine(null) writes only the newline,
    /// so line positions stay fixed for Load.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine(Title);
        sb.AppendLine(Version);
        sb.AppendLine(Author);
        sb.AppendLine(Notes);
        return sb.ToString();
    }

    internal static ProjectHeader Load(string dataFolder)
    {
        // The parameter is used as a file path. The text is split on Environment.NewLine. The
        // empty entry after ToString's trailing newline, and anything after the fourth line, is
        // ignored.
        string[] lines = File.ReadAllText(dataFolder).Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.None);
        ProjectHeader header = new ProjectHeader();
        if (lines.Length > 0)
            header.Title = lines[0];
        if (lines.Length > 1)
            header.Version = lines[1];
        if (lines.Length > 2)
            header.Author = lines[2];
        if (lines.Length > 3)
            header.Notes = lines[3];
        // An empty or missing Version or Author is replaced by resource string 33974. Title and
        // Notes stay null when their lines are absent.
        if (string.IsNullOrEmpty(header.Version))
        {
            header.Version = ResourceStrings.GetString(33974);
        }
        if (string.IsNullOrEmpty(header.Author))
            header.Author = ResourceStrings.GetString(33974);
        return header;
    }

    internal void Save(string dataFolder)
    {
        File.WriteAllText(dataFolder, ToString());
    }
}
