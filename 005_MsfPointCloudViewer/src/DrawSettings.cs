using System.Drawing;

using TelneTo;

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

    /// <summary>
    /// Each call creates and registers a new instance under "DrawSettings" at user save level.
    /// </summary>
    internal static DrawSettings CreateDefault() {
        DrawSettings settings = new DrawSettings();
        AppHub.SettingStore.Register("DrawSettings", MSettingSaveLevels.User, settings);
        return settings;
    }
}
