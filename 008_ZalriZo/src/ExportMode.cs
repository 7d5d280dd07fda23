/// <summary>
/// The export the main window's four export commands ask for (Zone, Profile, Chainage, Misc), and
/// how the export dialog lays out the files it writes.
/// </summary>
internal enum ExportMode
{
    FilesIntoOneFolder,
    FilesIntoNewFolders,
    FilesIntoSelectedFolder,
    FileNamesInText,
    FilePathsInText,
    // The layout each of the main window's export commands asks for.
    Zone = FilesIntoOneFolder,
    Profile = FilesIntoSelectedFolder,
    Chainage = FileNamesInText,
    Misc = FilePathsInText,
}
