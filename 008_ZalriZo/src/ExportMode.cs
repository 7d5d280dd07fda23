/// <summary>
/// The export the main window's four export commands ask for (Zone, Profile, Chainage, Misc), and
/// how the export dialog lays out the files it writes.
/// </summary>
internal enum ExportMode
{
    Zone,
    Profile,
    Chainage,
    Misc,
    FilesIntoOneFolder,
    FilesIntoNewFolders,
    FilesIntoSelectedFolder,
    FileNamesInText,
    FilePathsInText,
}
