using System.Drawing;

/// <summary>
/// Pictures the program shows that are not in its resources. No icon file is in the repository, so
/// the application icon is the system's default one.
/// </summary>
internal static class ImageResources
{
    internal static Icon __nd3bff2f46df9d97c71c9e1e2()
    {
        return SystemIcons.Application;
    }
}
