/*
 * Holds the user's draw preferences (colour, colour type, auto range flag, range bounds and point
 * size) as properties tagged for user-level persistence. CreateDefault builds an instance and
 * registers it with the application's setting store under the key "DrawSettings". Import loads
 * values saved under that same key from a given file onto this instance.
 */
using System.Drawing;

using TelneTo.Document;

internal class DrawSettings {
    private bool _isVisible;
    private int _pointSize;
    private MsfView.Drawer.CornerType _cornerType;
    private int _lineWidth;
    private float _opacity;
    private bool _showGrid;
    private float _gridSpacing;
    private Overlay _overlay;
    private Color _color;
    private double _rangeMin;
    private double _rangeMax;
    private bool _autoRange;

    internal static DrawSettings CreateDefault() {
        DrawSettings settings = new DrawSettings();
        // Registration uses the same key and save level that Import later reads from a file.
        AppHub.SettingStore.Register("DrawSettings", MSettingSaveLevels.User, settings);
        return settings;
    }

    [Setting("Color", MSettingSaveLevels.User)]
    public Color CurrentColor { get { return _color; } set { _color = value; } }

    [Setting("ColorType", MSettingSaveLevels.User)]
    public Overlay ColorType { get { return _overlay; } set { _overlay = value; } }

    /// <summary>
    /// Stored under the name AutoRange even though the property is called AutoSize.
    /// </summary>
    [Setting("AutoRange", MSettingSaveLevels.User)]
    public bool AutoSize { get { return _autoRange; } set { _autoRange = value; } }

    [Setting("RangeMin", MSettingSaveLevels.User)]
    public double RangeMin { get { return _rangeMin; } set { _rangeMin = value; } }

    [Setting("RangeMax", MSettingSaveLevels.User)]
    public double RangeMax { get { return _rangeMax; } set { _rangeMax = value; } }

    [Setting("PointSize", MSettingSaveLevels.User)]
    public int PointSize { get { return _pointSize; } set { _pointSize = value; } }

    /// <summary>
    /// Reads the user-level draw settings stored in the given settings file.
    /// </summary>
    internal void Import(string filePath) {
        SettingsStore.Open(filePath).LoadPropertiesAt("DrawSettings", MSettingSaveLevels.User, this);
    }
}
