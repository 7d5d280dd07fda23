using System.Collections.Generic;
using System.IO;

/// <summary>
/// The mount offsets the offset panel keeps for the open project (EntryListForm's rows, one
/// tab-joined line each), stored in the data folder's CloudHeightFilterOffset.txt.
/// </summary>
partial class ProjectSession
{
    private List<string> entries;

    private string entriesFolder;

    /// <summary>
    /// Read from the file the first time it is asked for after a project opens; an empty list
    /// while the project has no such file.
    /// </summary>
    internal List<string> Entries
    {
        get
        {
            if (entries == null || entriesFolder != FolderPath)
            {
                entriesFolder = FolderPath;
                string path = EntriesPath;
                entries = path != null && File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            }
            return entries;
        }
    }

    private string EntriesPath
    {
        get { return FolderPath == null ? null : Path.Combine(FolderPath, "CloudHeightFilterOffset.txt"); }
    }

    /// <summary>
    /// Writes the entries to the data folder; nothing without an open project.
    /// </summary>
    internal void Save()
    {
        if (EntriesPath != null)
        {
            File.WriteAllLines(EntriesPath, Entries);
        }
    }
}
