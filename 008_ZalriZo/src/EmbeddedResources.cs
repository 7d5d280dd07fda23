using System.IO;
using System.Reflection;

/// <summary>
/// Reads text embedded in this assembly (the shaders), as 004's EmbeddedResourceReader does for
/// its own assembly.
/// </summary>
internal static class EmbeddedResources
{
    internal static string ReadEmbeddedText(string name)
    {
        using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name))
        using (StreamReader reader = new StreamReader(stream))
        {
            return reader.ReadToEnd();
        }
    }
}
