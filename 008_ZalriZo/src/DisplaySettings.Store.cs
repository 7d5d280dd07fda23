using System.IO;
using TelneTo.Document;
using ChunkBounds = ColorRamp;

/// <summary>
/// Where the display settings are kept: SaveAlways and SaveInProjectAndInBundles values in the
/// project's data folder, SaveGlobally values in the user's settings, so they carry over to every
/// project.
/// </summary>
internal partial class DisplaySettings
{
  private const string Section = "DisplaySettings";
  private const string FileName = "DisplaySettings.xml";
  private const MSettingSaveLevels ProjectLevels = MSettingSaveLevels.SaveAlways | MSettingSaveLevels.SaveInProjectAndInBundles;

  private ChunkBounds dyo;
  private ChunkBounds dyp;
  private ChunkBounds dyq;
  private ChunkBounds dyr;

  /// <summary>
  /// Field defaults with the built-in ramps (rainbow for height and point attributes, grey for the
  /// two reflectance ramps), then the user's global values.
  /// </summary>
  internal static DisplaySettings CreateDefault()
  {
    DisplaySettings settings = new DisplaySettings();
    settings.dyo = new ChunkBounds(CreateRainbowRamp());
    settings.dyp = new ChunkBounds(CreateGrayRamp());
    settings.dyq = new ChunkBounds(CreateGrayRamp());
    settings.dyr = new ChunkBounds(CreateRainbowRamp());
    AppState2.AppConfig.LoadSettings(Section, MSettingSaveLevels.SaveGlobally, settings);
    return settings;
  }

  /// <summary>
  /// The defaults overlaid with what the project folder holds; a folder without the file gives the
  /// defaults.
  /// </summary>
  internal static DisplaySettings Load(string folder)
  {
    DisplaySettings settings = CreateDefault();
    SettingsStore.Open(Path.Combine(folder, FileName)).LoadPropertiesAt(Section, ProjectLevels, settings);
    return settings;
  }

  internal void Save(string folder)
  {
    SettingsStore store = new SettingsStore(Path.Combine(folder, FileName));
    store.SavePropertiesAt(Section, ProjectLevels, this);
    store.Save();
    AppState2.AppConfig.SaveSettings(Section, MSettingSaveLevels.SaveGlobally, this);
  }
}
