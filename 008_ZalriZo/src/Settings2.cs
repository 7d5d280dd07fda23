/*
 * Holds the application's user-level settings as properties over private fields, with field
 * initializers giving the starting values. Create makes a new instance and hands it to the app
 * config's LoadSettings under a resource-string key at user level, then returns that same
 * instance. Save passes the instance back to SaveSettings with the same key and level. Each
 * property carries a SettingAttribute naming its stored key, and the property accessors only read
 * and write their backing field.
 */
using TelneTo.Document;

internal partial class Settings2
{
    public Settings2()
    {
    }

    /// <summary>
    /// Every property follows this pattern: a key string and the user save level in the attribute,
    /// and a getter and setter that do no checking, so any value set is stored as given.
    /// </summary>
    [SettingAttribute("BackMapFolder", MSettingSaveLevels.User)]
    public string BackMapFolder
    {
        get { return this.backMapFolder; }
        set { this.backMapFolder = value; }
    }

    /// <summary>
    /// The attribute key EnableLRDrag differs in case from the property name EnableLrDrag; the key
    /// is its own string and does not follow the property's spelling.
    /// </summary>
    [SettingAttribute("EnableLRDrag", MSettingSaveLevels.User)]
    public bool EnableLrDrag
    {
        get { return this.enableLrDrag; }
        set { this.enableLrDrag = value; }
    }

    /// <summary>
    /// VboCacheSize and MemCacheSize both start at 1500, and DrawPointsVboSize at 1000; no lower or
    /// upper limit is enforced in this class.
    /// </summary>
    [SettingAttribute("VboCacheSize", MSettingSaveLevels.User)]
    public int VboCacheSize
    {
        get { return this.vboCacheSize; }
        set { this.vboCacheSize = value; }
    }

    [SettingAttribute("MemCacheSize", MSettingSaveLevels.User)]
    public int MemCacheSize
    {
        get { return this.memCacheSize; }
        set { this.memCacheSize = value; }
    }

    [SettingAttribute("DrawPointsVboSize", MSettingSaveLevels.User)]
    public int DrawPointsVboSize
    {
        get { return this.drawPointsVboSize; }
        set { this.drawPointsVboSize = value; }
    }

    /// <summary>
    /// ImportMinDistance and ImportMaxDistance start at 10.0 and 150.0; their order is not checked
    /// here.
    /// </summary>
    [SettingAttribute("ImportMinDistance", MSettingSaveLevels.User)]
    public double ImportMinDistance
    {
        get { return this.importMinDistance; }
        set { this.importMinDistance = value; }
    }

    [SettingAttribute("ImportMaxDistance", MSettingSaveLevels.User)]
    public double ImportMaxDistance
    {
        get { return this.importMaxDistance; }
        set { this.importMaxDistance = value; }
    }

    /// <summary>
    /// The three calibration steps start at 0.001, 0.01 and 0.1, each ten times the one before.
    /// </summary>
    [SettingAttribute("CalibStepS", MSettingSaveLevels.User)]
    public double CalibStepS
    {
        get { return this.calibStepS; }
        set { this.calibStepS = value; }
    }

    [SettingAttribute("CalibStepM", MSettingSaveLevels.User)]
    public double CalibStepM
    {
        get { return this.calibStepM; }
        set { this.calibStepM = value; }
    }

    [SettingAttribute("CalibStepL", MSettingSaveLevels.User)]
    public double CalibStepL
    {
        get { return this.calibStepL; }
        set { this.calibStepL = value; }
    }

    [SettingAttribute("ExportMaxFov", MSettingSaveLevels.User)]
    public double ExportMaxFov
    {
        get { return this.exportMaxFov; }
        set { this.exportMaxFov = value; }
    }

    /// <summary>
    /// The reflectivity range starts as 0 to 100.0, the minimum taking a double's default because
    /// its field has no initializer.
    /// </summary>
    [SettingAttribute("ExportMinReflectivity", MSettingSaveLevels.User)]
    public double ExportMinReflectivity
    {
        get { return this.exportMinReflectivity; }
        set { this.exportMinReflectivity = value; }
    }

    [SettingAttribute("ExportMaxReflectivity", MSettingSaveLevels.User)]
    public double ExportMaxReflectivity
    {
        get { return this.exportMaxReflectivity; }
        set { this.exportMaxReflectivity = value; }
    }

    /// <summary>
    /// Starts at 0, the default of an int, as its field has no initializer.
    /// </summary>
    [SettingAttribute("ExportMinGnssQuality", MSettingSaveLevels.User)]
    public int ExportMinGnssQuality
    {
        get { return this.exportMinGnssQuality; }
        set { this.exportMinGnssQuality = value; }
    }

    /// <summary>
    /// Starts at the ExportScope value that equals 0, since its field has no initializer.
    /// </summary>
    [SettingAttribute("ExportFileDivideType", MSettingSaveLevels.User)]
    public ExportScope ExportFileDivideType
    {
        get { return this.exportFileDivideType; }
        set { this.exportFileDivideType = value; }
    }

    [SettingAttribute("ExportReflectEcho", MSettingSaveLevels.User)]
    public bool ExportReflectEcho
    {
        get { return this.exportReflectEcho; }
        set { this.exportReflectEcho = value; }
    }

    [SettingAttribute("ExportReflectMirror", MSettingSaveLevels.User)]
    public bool ExportReflectMirror
    {
        get { return this.exportReflectMirror; }
        set { this.exportReflectMirror = value; }
    }

    /// <summary>
    /// SubviewViewWidth starts at 1.0, twice SubviewCrossSectionWidth's starting 0.5.
    /// </summary>
    [SettingAttribute("SubviewViewWidth", MSettingSaveLevels.User)]
    public double SubviewViewWidth
    {
        get { return this.subviewViewWidth; }
        set { this.subviewViewWidth = value; }
    }

    [SettingAttribute("SubviewCrossSectionWidth", MSettingSaveLevels.User)]
    public double SubviewCrossSectionWidth
    {
        get { return this.subviewCrossSectionWidth; }
        set { this.subviewCrossSectionWidth = value; }
    }

    /// <summary>
    /// All of the Rs string settings start as empty strings rather than null.
    /// </summary>
    [SettingAttribute("RsOrganizations", MSettingSaveLevels.User)]
    public string RsOrganizations
    {
        get { return this.rsOrganizations; }
        set { this.rsOrganizations = value; }
    }

    [SettingAttribute("RsDeviceNames", MSettingSaveLevels.User)]
    public string RsDeviceNames
    {
        get { return this.rsDeviceNames; }
        set { this.rsDeviceNames = value; }
    }

    /// <summary>
    /// The attribute key RsDeviceIDs differs in case from the property name RsDeviceIds.
    /// </summary>
    [SettingAttribute("RsDeviceIDs", MSettingSaveLevels.User)]
    public string RsDeviceIds
    {
        get { return this.rsDeviceIds; }
        set { this.rsDeviceIds = value; }
    }

    [SettingAttribute("RsStaffNames", MSettingSaveLevels.User)]
    public string RsStaffNames
    {
        get { return this.rsStaffNames; }
        set { this.rsStaffNames = value; }
    }

    [SettingAttribute("RsGroundSpeed", MSettingSaveLevels.User)]
    public string RsGroundSpeed
    {
        get { return this.rsGroundSpeed; }
        set { this.rsGroundSpeed = value; }
    }

    [SettingAttribute("RsAltitude", MSettingSaveLevels.User)]
    public string RsAltitude
    {
        get { return this.rsAltitude; }
        set { this.rsAltitude = value; }
    }

    [SettingAttribute("RsMultiplicity", MSettingSaveLevels.User)]
    public string RsMultiplicity
    {
        get { return this.rsMultiplicity; }
        set { this.rsMultiplicity = value; }
    }

    [SettingAttribute("RsSignType", MSettingSaveLevels.User)]
    public string RsSignType
    {
        get { return this.rsSignType; }
        set { this.rsSignType = value; }
    }

    [SettingAttribute("RsSurveyingType", MSettingSaveLevels.User)]
    public string RsSurveyingType
    {
        get { return this.rsSurveyingType; }
        set { this.rsSurveyingType = value; }
    }

    [SettingAttribute("RsSaveParams", MSettingSaveLevels.User)]
    public string RsSaveParams
    {
        get { return this.rsSaveParams; }
        set { this.rsSaveParams = value; }
    }

    /// <summary>
    /// The instance already holds the field initializer values when it is passed to LoadSettings;
    /// the same object is returned.
    /// </summary>
    internal static Settings2 Create()
    {
        Settings2 settings
            = new Settings2();
        AppState2.AppConfig.LoadSettings(
            ResourceStrings.GetString(37219),
            MSettingSaveLevels.User,
            settings);
        return settings;
    }

    /// <summary>
    /// Uses the same resource-string key and save level that Create reads with, so the two must
    /// change together to keep reading and writing the same entry.
    /// </summary>
    internal void Save()
    {
        AppState2.AppConfig.SaveSettings(
            ResourceStrings.GetString(37219),
            MSettingSaveLevels.User,
            this);
    }

    /// <summary>
    /// These initializers are the values every new instance holds before LoadSettings runs; the
    /// three fields without one start at 0 or at the enum's zero value.
    /// </summary>
    private string backMapFolder = string.Empty;
    private bool enableLrDrag = true;
    private int vboCacheSize = 1500;
    private int memCacheSize = 1500;
    private int drawPointsVboSize = 1000;
    private double importMinDistance = 10.0;
    private double importMaxDistance = 150.0;
    private double calibStepS = 0.001;
    private double calibStepM = 0.01;
    private double calibStepL = 0.1;
    private double exportMaxFov = 50;
    private double exportMinReflectivity;
    private double exportMaxReflectivity = 100.0;
    private int exportMinGnssQuality;
    private ExportScope exportFileDivideType;
    private bool exportReflectEcho = true;
    private bool exportReflectMirror = true;
    private double subviewViewWidth = 1.0;
    private double subviewCrossSectionWidth = 0.5;
    private string rsOrganizations = string.Empty;
    private string rsDeviceNames = string.Empty;
    private string rsDeviceIds = string.Empty;
    private string rsStaffNames = string.Empty;
    private string rsGroundSpeed = string.Empty;
    private string rsAltitude = string.Empty;
    private string rsMultiplicity = string.Empty;
    private string rsSignType = string.Empty;
    private string rsSurveyingType = string.Empty;
    private string rsSaveParams = string.Empty;
}
