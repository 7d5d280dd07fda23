/// <summary>
/// The name the import dialog uses for the folder it writes the log's world file into: the
/// project's data folder.
/// </summary>
partial class ProjectSession
{
    internal string OutputDirectory => FolderPath;
}
