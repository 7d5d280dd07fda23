/*
 * Reads a manifest resource of the running assembly as text, looked up under a fixed prefix plus
 * the given name.
 */
using System.IO;
using System.Reflection;

internal static class EmbeddedResourceReader
{
    internal static string ReadResource(string name)
    {
        Stream stream = null;
        try
        {
            stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(StringTable.a(32884) + name);
            using StreamReader streamReader = new StreamReader(stream);
            // The reader now owns the stream, so the finally block disposes it only if the
            // StreamReader constructor threw.
            stream = null;
            return streamReader.ReadToEnd();
        }
        finally
        {
            stream?.Dispose();
        }
    }
}
