/*
 * Gives the library's localized strings: the first read of ResourceManager builds a manager over
 * the assembly's embedded resources, and each string property looks itself up there under Culture,
 * where a null Culture means the current UI culture.
 */
using System.Globalization;
using System.Resources;

namespace MsfPointCloud.Properties
{
  /// <summary>
  /// Strings of the library, read from Resources.resx.
  /// </summary>
  internal class Resources
  {
    private static ResourceManager resourceMan;

    internal static ResourceManager ResourceManager
    {
      get
      {
        if (resourceMan == null)
          resourceMan = new ResourceManager("MsfPointCloud.Properties.Resources", typeof(Resources).Assembly);
        return resourceMan;
      }
    }

    internal static CultureInfo Culture { get; set; }

    /// <summary>
    /// Each property reads the key spelled like its own name, so renaming one changes which
    /// resource it reads.
    /// </summary>
    internal static string Header => ResourceManager.GetString(nameof(Header), Culture);

    internal static string Position => ResourceManager.GetString(nameof(Position), Culture);

    internal static string ReadMessage => ResourceManager.GetString(nameof(ReadMessage), Culture);

    internal static string Notation => ResourceManager.GetString(nameof(Notation), Culture);

    internal static string SubPartsCount => ResourceManager.GetString(nameof(SubPartsCount), Culture);

    internal static string RecordsFmt => ResourceManager.GetString(nameof(RecordsFmt), Culture);
  }
}
