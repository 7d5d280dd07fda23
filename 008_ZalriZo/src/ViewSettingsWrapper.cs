/*
 * Exposes one display-settings object to a property-grid style editor as a flat set of bool, int,
 * string, Color, enum and list properties. Each property reads and writes a single member of the
 * wrapped object and holds no state of its own. Attributes on every property give a localized
 * category with an ordering number and a caption key. Where needed they also give an editor, a
 * value range, toggle labels or a channel tag, and the class-level TypeConverter decides how the
 * list is presented. Each int setter passes its input through Clip with the same bounds as its
 * IntRange attribute. Range ends shown as text ignore input that does not parse and clamp against
 * the other end's current value, so the order of writes matters.
 */
using System.ComponentModel;
using System.Drawing;
using Msf;
using ZalriZo.Data.ViewSetting;
using ViewSettingsUI = ZalriZo.ViewSettingsUI;

/// <summary>
/// The converter named here, not the property order in this file, controls how the grid lists these
/// properties. Grouping comes from the category attributes below, and each group number is one of
/// the constants that follow.
/// </summary>
[TypeConverter(typeof(FilteredPropertyConverter))]
internal class ViewSettingsWrapper {
    /// <summary>
    /// These eight constants are the third argument of LocalizedCategory, one per region, with
    /// distinct values running from catGen at 8 down to catSubview at 1. To add a group, pick a
    /// value that does not collide with these, and keep every property of one group on the same
    /// constant.
    /// </summary>
    const int catGen = 8;
    const int catPoint= 7;
    const int catScanF = 6;
    const int catEcho = 5;
    const int catMirror = 4;
    const int catScanL = 3;
    const int catRoute = 2;
    const int catSubview = 1;

    /// <summary>
    /// The only field. Every getter and setter below goes straight through it, so the wrapper
    /// caches no value and a read always reflects the latest write made by anyone to this object.
    /// </summary>
    readonly DisplaySettings _setting;

    /// <summary>
    /// The argument is stored as given, with no check or copy. The wrapper is only as valid as the
    /// settings object passed in here.
    /// </summary>
    internal ViewSettingsWrapper(DisplaySettings com) {
        this._setting = com;
    }

    #region General
    /// <summary>
    /// General group. Its properties carry no SaveForEachData attribute, unlike most Point, Scan
    /// line, Route and Subview entries that do.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.General), typeof(ViewSettingsCaptions), catGen)]
    [DialogState(nameof(ViewSettingsCaptions.BackgroundMaps), typeof(ViewSettingsCaptions))]
    public BackgroundMap BackgroundMaps {
        get { return _setting.BackgroundType; }
        set { _setting.BackgroundType = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.General), typeof(ViewSettingsCaptions), catGen)]
    [DialogState(nameof(ViewSettingsCaptions.ScaleBarPosition), typeof(ViewSettingsCaptions))]
    public PopupAnchor ScaleBarPosition {
        get { return _setting.ScaleBarCorner; }
        set { _setting.ScaleBarCorner = value; }
    }

    /// <summary>
    /// Description text, IntRange and the Clip call in the setter all state 1 and 10. A change to
    /// the allowed range has to touch all three, or the grid's hint and the stored value will
    /// disagree.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.General), typeof(ViewSettingsCaptions), catGen)]
    [DialogState(nameof(ViewSettingsCaptions.ScaleBarSize), typeof(ViewSettingsCaptions))]
    [Description("1-10")]
    [IntRange(1, 10)]
    public int ScaleBarSize {
        get { return _setting.ScaleBarSize; }
        // The setter stores the result of Clip(1, 10), not the raw input, so the value read back
        // can differ from the value just assigned.
        set { _setting.ScaleBarSize = value.Clip(1, 10); }
    }

    /// <summary>
    /// Shown with Show/Hide labels instead of a plain true/false. The underlying member is named
    /// ViewScaleBox, not ScaleBox, which matters when searching the settings type.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.General), typeof(ViewSettingsCaptions), catGen)]
    [DialogState(nameof(ViewSettingsCaptions.ScaleBox), typeof(ViewSettingsCaptions))]
    [ToggleLabels("Show", "Hide", typeof(ViewSettingsCaptions))]
    public bool ScaleBox {
        get { return _setting.ViewScaleBox; }
        set { _setting.ViewScaleBox = value; }
    }

    /// <summary>
    /// A plain Color pass-through with no validation. Whatever the grid's colour editor produces is
    /// written as is.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.General), typeof(ViewSettingsCaptions), catGen)]
    [DialogState(nameof(ViewSettingsCaptions.ScaleBoxColor), typeof(ViewSettingsCaptions))]
    public Color ScaleBoxColor {
        get { return _setting.ScaleBoxColor; }
        set { _setting.ScaleBoxColor = value; }
    }

    /// <summary>
    /// Same PopupAnchor type as ScaleBarPosition but a separate member, LegendCorner, so the legend
    /// and the scale bar are placed independently.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.General), typeof(ViewSettingsCaptions), catGen)]
    [DialogState(nameof(ViewSettingsCaptions.LegendPosition), typeof(ViewSettingsCaptions))]
    public PopupAnchor LegendPosition {
        get { return _setting.LegendCorner; }
        set { _setting.LegendCorner = value; }
    }

    /// <summary>
    /// Same 1 to 10 rule as ScaleBarSize, kept in the Description, in IntRange and in the Clip
    /// call. Keep all three aligned when changing it.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.General), typeof(ViewSettingsCaptions), catGen)]
    [DialogState(nameof(ViewSettingsCaptions.LegendSize), typeof(ViewSettingsCaptions))]
    [Description("1-10")]
    [IntRange(1, 10)]
    public int LegendSize {
        get { return _setting.LegendSize; }
        // Clip(1, 10) is applied before storing, so LegendSize never receives the unclipped input
        // through this wrapper.
        set { _setting.LegendSize = value.Clip(1, 10); }
    }
    #endregion

    #region Point
    /// <summary>
    /// Point group. Its caption key Show is also used by ScanLineShow, so captions are shared
    /// between groups and only the category tells them apart.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Point), typeof(ViewSettingsCaptions), catPoint)]
    [DialogState(nameof(ViewSettingsCaptions.Show), typeof(ViewSettingsCaptions))]
    [ToggleLabels("On", "Off", typeof(ViewSettingsCaptions))]
    public bool PointShow {
        get { return _setting.ShowPoints; }
        set { _setting.ShowPoints = value; }
    }

    /// <summary>
    /// Maps to PointPixelSize and uses the same 1 to 10 bounds as the other size properties.
    /// SubviewPointSizeCrossSection is a separate member with its own copy of these bounds.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Point), typeof(ViewSettingsCaptions), catPoint)]
    [DialogState(nameof(ViewSettingsCaptions.Size), typeof(ViewSettingsCaptions))]
    [Description("1-10")]
    [IntRange(1, 10)]
    public int PointSize {
        get { return _setting.PointPixelSize; }
        // The value is clipped to 1..10 here before it reaches PointPixelSize.
        set { _setting.PointPixelSize = value.Clip(1, 10); }
    }

    /// <summary>
    /// The list object is handed over and taken back by reference through the setting with no copy
    /// made here. Edits made to the returned list act on whatever the settings object holds.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Point), typeof(ViewSettingsCaptions), catPoint)]
    [DialogState(nameof(ViewSettingsCaptions.DisplayRanges), typeof(ViewSettingsCaptions))]
    [SaveForEachData("SaveForEachData", typeof(ViewSettingsCaptions))]
    public DisplayRangeList PointDisplayRanges {
        get { return _setting.PointDisplayRanges; }
        set { _setting.PointDisplayRanges = value; }
    }

    /// <summary>
    /// The enum type ColorType is used here, while the Subview properties use ColorMode and
    /// RouteColorType is a bool. The three groups do not share one colour-type setting.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Point), typeof(ViewSettingsCaptions), catPoint)]
    [DialogState(nameof(ViewSettingsCaptions.ColorType), typeof(ViewSettingsCaptions))]
    [SaveForEachData("SaveForEachData", typeof(ViewSettingsCaptions))]
    public ColorType PointColorType {
        get { return _setting.PointColorType; }
        set { _setting.PointColorType = value; }
    }

    /// <summary>
    /// Marked ReadOnly so the grid offers only the ColorRampEditor rather than free text.
    /// ReadOnlyAttribute is not enforced at run time, so a direct assignment to this property in
    /// code still writes HeightColorRamp.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Point), typeof(ViewSettingsCaptions), catPoint)]
    [DialogState(nameof(ViewSettingsCaptions.HeightColorRamp), typeof(ViewSettingsCaptions))]
    [SaveForEachData("SaveForEachData", typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.ColorRampEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ReadOnly(true)]
    public string PointHeightColorRamp {
        // The ramp is stored and returned as a string, with no parsing or checking done in this
        // wrapper.
        get { return _setting.HeightColorRamp; }
        set { _setting.HeightColorRamp = value; }
    }

    /// <summary>
    /// The low end of the height colour range is shown and edited as text through
    /// ColorRampRangeEditor, while the setting itself holds a double.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Point), typeof(ViewSettingsCaptions), catPoint)]
    [DialogState(nameof(ViewSettingsCaptions.ColorRampRangeLow), typeof(ViewSettingsCaptions))]
    [SaveForEachData("SaveForEachData", typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.ColorRampRangeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public string PointColorRampRangeLow {
        // F2 always gives two decimals, so a stored 3 reads back as "3.00" and 12.345 as "12.35".
        get { return this._setting.HeightColorRampRangeMin.ToString("F2"); }
        set {
            // double.TryParse uses the current culture. Text that does not parse, such as an empty
            // string, makes the setter do nothing, and the old minimum stays with no error raised.
            if (double.TryParse(value, out var v1)) {
                // The lower bound comes from HeightUpper.min and the upper bound is the current
                // maximum. For example, with max 5 and input 8, Clamp is asked to keep 8 between
                // HeightUpper.min and 5. To move the whole range upward, write the High property
                // first so this bound is already the new maximum.
                _setting.HeightColorRampRangeMin = v1.Clamp(AppState2.AppPaths.Constants.HeightUpper.min, _setting.HeightColorRampRangeMax);
            }
        }
    }

    /// <summary>
    /// The high end of the same height range. It pairs with PointColorRampRangeLow, and each end
    /// bounds the other.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Point), typeof(ViewSettingsCaptions), catPoint)]
    [DialogState(nameof(ViewSettingsCaptions.ColorRampRangeHigh), typeof(ViewSettingsCaptions))]
    [SaveForEachData("SaveForEachData", typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.ColorRampRangeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public string PointColorRampRangeHigh {
        // Formatted with F2 like the low end, so both ends of the range read back with two
        // decimals.
        get { return _setting.HeightColorRampRangeMax.ToString("F2"); }
        set {
            // Unparseable text is ignored here too, leaving HeightColorRampRangeMax unchanged.
            if (double.TryParse(value, out var v1)) {
                // Clamped between the current minimum and HeightUpper.max. To move the range
                // downward, write Low first; otherwise the old minimum is passed as the lower
                // bound for the new maximum.
                _setting.HeightColorRampRangeMax = v1.Clamp(_setting.HeightColorRampRangeMin, AppState2.AppPaths.Constants.HeightUpper.max);
            }
        }
    }

    /// <summary>
    /// ReadOnly in the grid like the other ramp strings, with editing routed through
    /// ColorRampEditor. Direct assignment in code still reaches ReflectivityColorRamp.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Point), typeof(ViewSettingsCaptions), catPoint)]
    [DialogState(nameof(ViewSettingsCaptions.ReflectivityColorRamp), typeof(ViewSettingsCaptions))]
    [SaveForEachData("SaveForEachData", typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.ColorRampEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ReadOnly(true)]
    public string PointReflectivityColorRamp {
        get { return _setting.ReflectivityColorRamp; }
        set { _setting.ReflectivityColorRamp = value; }
    }

    /// <summary>
    /// The reflectivity range minimum is held as a float in the settings but shown here as
    /// whole-number text.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Point), typeof(ViewSettingsCaptions), catPoint)]
    [DialogState(nameof(ViewSettingsCaptions.ReflectivityRangeMin), typeof(ViewSettingsCaptions))]
    [SaveForEachData("SaveForEachData", typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.ReflectivityRangeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public string PointReflectivityRangeMin {
        // The float is widened to double and formatted with F0, so no decimals are shown. A stored
        // 42.6 reads back as "43", and a fractional value set through the setter will not appear
        // exactly in the grid.
        get { return ((double)_setting.ReflectivityRangeMin).ToString("F0"); }
        set {
            // float.TryParse means fractional text such as "12.5" is accepted and stored even
            // though the getter shows it rounded. Text that fails to parse changes nothing.
            if (float.TryParse(value, out var v)) {
                // The bounds are the fixed 0 and the current ReflectivityRangeMax, so the minimum
                // is limited by the maximum as it stands at the moment of the call.
                _setting.ReflectivityRangeMin = v.Clamp(0f, _setting.ReflectivityRangeMax);
            }
        }
    }

    /// <summary>
    /// The upper end of the reflectivity range, edited through the same ReflectivityRangeEditor as
    /// the minimum.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Point), typeof(ViewSettingsCaptions), catPoint)]
    [DialogState(nameof(ViewSettingsCaptions.ReflectivityRangeMax), typeof(ViewSettingsCaptions))]
    [SaveForEachData("SaveForEachData", typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.ReflectivityRangeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public string PointReflectivityRangeMax {
        // Same widening and F0 formatting as the minimum, so both ends display as whole numbers.
        get { return ((double)_setting.ReflectivityRangeMax).ToString("F0"); }
        set {
            if (float.TryParse(value, out var v)) {
                // The bounds are the current ReflectivityRangeMin and the fixed 100, mirroring the
                // 0 used by the minimum. Raising the minimum above the old maximum needs this
                // setter called first.
                _setting.ReflectivityRangeMax = v.Clamp(_setting.ReflectivityRangeMin, 100f);
            }
        }
    }

    /// <summary>
    /// FOV ramp string, ReadOnly in the grid and edited only through ColorRampEditor.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Point), typeof(ViewSettingsCaptions), catPoint)]
    [DialogState(nameof(ViewSettingsCaptions.FovColorRamp), typeof(ViewSettingsCaptions))]
    [SaveForEachData("SaveForEachData", typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.ColorRampEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ReadOnly(true)]
    public string PointFovColorRamp {
        get { return _setting.FovColorRamp; }
        set { _setting.FovColorRamp = value; }
    }

    /// <summary>
    /// Unlike the other int properties there is no Description attribute here, so the grid shows no
    /// range hint. The bounds 1 to 90 live only in IntRange and in the Clip call below.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Point), typeof(ViewSettingsCaptions), catPoint)]
    [DialogState(nameof(ViewSettingsCaptions.FovMax), typeof(ViewSettingsCaptions))]
    [SaveForEachData("SaveForEachData", typeof(ViewSettingsCaptions))]
    [IntRange(1, 90)]
    public int PointFovMax {
        get { return _setting.FovMax; }
        // Clip(1, 90) is applied before storing into FovMax. Keep it equal to the IntRange above.
        set { _setting.FovMax = value.Clip(1, 90); }
    }

    /// <summary>
    /// Exposed as PointPdopColorRamp but backed by the member PdopColorRampV2. Search for that name
    /// when tracing where this ramp is used.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Point), typeof(ViewSettingsCaptions), catPoint)]
    [DialogState(nameof(ViewSettingsCaptions.PdopColorRamp), typeof(ViewSettingsCaptions))]
    [SaveForEachData("SaveForEachData", typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.ColorRampEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ReadOnly(true)]
    public string PointPdopColorRamp {
        // A pass-through of the string with no validation, as with the other ramps.
        get { return _setting.PdopColorRampV2; }
        set { _setting.PdopColorRampV2 = value; }
    }

    /// <summary>
    /// No Editor attribute, so the PDOP ends are plain text fields, unlike the height and
    /// reflectivity ends that use dedicated range editors.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Point), typeof(ViewSettingsCaptions), catPoint)]
    [DialogState(nameof(ViewSettingsCaptions.PdopRangeMin), typeof(ViewSettingsCaptions))]
    [SaveForEachData("SaveForEachData", typeof(ViewSettingsCaptions))]
    public string PointPdopRangeMin {
        // The float is widened to double and shown with F2, so 1.5 reads back as "1.50".
        get { return ((double)_setting.PdopRangeMin).ToString("F2"); }
        set {
            // Parsed as float. Input that fails to parse leaves PdopRangeMin as it was, with no
            // error shown.
            if (float.TryParse(value, out var v)) {
                // Bounded below by 0 and above by the current PdopRangeMax, the same pattern as
                // reflectivity.
                _setting.PdopRangeMin = v.Clamp(0f, _setting.PdopRangeMax);
            }
        }
    }

    /// <summary>
    /// The PDOP upper end, bounded by the current minimum and 100 in its setter.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Point), typeof(ViewSettingsCaptions), catPoint)]
    [DialogState(nameof(ViewSettingsCaptions.PdopRangeMax), typeof(ViewSettingsCaptions))]
    [SaveForEachData("SaveForEachData", typeof(ViewSettingsCaptions))]
    public string PointPdopRangeMax {
        // Uses the same F2 display as the minimum.
        get { return ((double)_setting.PdopRangeMax).ToString("F2"); }
        set {
            if (float.TryParse(value, out var v)) {
                // The lower bound is read from PdopRangeMin at call time, so the result depends on
                // whether the minimum was updated before or after this call.
                _setting.PdopRangeMax = v.Clamp(_setting.PdopRangeMin, 100f);
            }
        }
    }
    #endregion

    #region Scanner file
    /// <summary>
    /// Scanner file group: 32 checkbox properties, each a direct pass-through to Scn1 through Scn32
    /// using CheckBoxEditor.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File1), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S1")]
    public bool ScannerFile1 {
        // File1 maps to Scn1 and is tagged with channel S1. The channel tags cycle through S1 to
        // S8 across the 32 files, so file n carries S((n-1) mod 8 + 1).
        get { return _setting.Scn1; }
        set { _setting.Scn1 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File2), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S2")]
    public bool ScannerFile2 {
        get { return _setting.Scn2; }
        set { _setting.Scn2 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File3), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S3")]
    public bool ScannerFile3 {
        get { return _setting.Scn3; }
        set { _setting.Scn3 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File4), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S4")]
    public bool ScannerFile4 {
        get { return _setting.Scn4; }
        set { _setting.Scn4 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File5), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S5")]
    public bool ScannerFile5 {
        get { return _setting.Scn5; }
        set { _setting.Scn5 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File6), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S6")]
    public bool ScannerFile6 {
        get { return _setting.Scn6; }
        set { _setting.Scn6 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File7), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S7")]
    public bool ScannerFile7 {
        get { return _setting.Scn7; }
        set { _setting.Scn7 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File8), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S8")]
    public bool ScannerFile8 {
        get { return _setting.Scn8; }
        set { _setting.Scn8 = value; }
    }

    /// <summary>
    /// File9 is tagged S1 again, the second pass of the eight-tag cycle. Files 1, 9, 17 and 25 all
    /// share S1, while each still reads and writes its own Scn member.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File9), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S1")]
    public bool ScannerFile9 {
        get { return _setting.Scn9; }
        set { _setting.Scn9 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File10), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S2")]
    public bool ScannerFile10 {
        get { return _setting.Scn10; }
        set { _setting.Scn10 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File11), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S3")]
    public bool ScannerFile11 {
        get { return _setting.Scn11; }
        set { _setting.Scn11 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File12), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S4")]
    public bool ScannerFile12 {
        get { return _setting.Scn12; }
        set { _setting.Scn12 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File13), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S5")]
    public bool ScannerFile13 {
        get { return _setting.Scn13; }
        set { _setting.Scn13 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File14), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S6")]
    public bool ScannerFile14 {
        get { return _setting.Scn14; }
        set { _setting.Scn14 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File15), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S7")]
    public bool ScannerFile15 {
        get { return _setting.Scn15; }
        set { _setting.Scn15 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File16), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S8")]
    public bool ScannerFile16 {
        get { return _setting.Scn16; }
        set { _setting.Scn16 = value; }
    }

    /// <summary>
    /// File17 starts the third pass of the S1..S8 tags. Its backing member is Scn17.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File17), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S1")]
    public bool ScannerFile17 {
        get { return _setting.Scn17; }
        set { _setting.Scn17 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File18), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S2")]
    public bool ScannerFile18 {
        get { return _setting.Scn18; }
        set { _setting.Scn18 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File19), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S3")]
    public bool ScannerFile19 {
        get { return _setting.Scn19; }
        set { _setting.Scn19 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File20), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S4")]
    public bool ScannerFile20 {
        get { return _setting.Scn20; }
        set { _setting.Scn20 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File21), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S5")]
    public bool ScannerFile21 {
        get { return _setting.Scn21; }
        set { _setting.Scn21 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File22), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S6")]
    public bool ScannerFile22 {
        get { return _setting.Scn22; }
        set { _setting.Scn22 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File23), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S7")]
    public bool ScannerFile23 {
        get { return _setting.Scn23; }
        set { _setting.Scn23 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File24), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S8")]
    public bool ScannerFile24 {
        get { return _setting.Scn24; }
        set { _setting.Scn24 = value; }
    }

    /// <summary>
    /// File25 starts the fourth and last pass. File32 closes it with S8.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File25), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S1")]
    public bool ScannerFile25 {
        get { return _setting.Scn25; }
        set { _setting.Scn25 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File26), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S2")]
    public bool ScannerFile26 {
        get { return _setting.Scn26; }
        set { _setting.Scn26 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File27), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S3")]
    public bool ScannerFile27 {
        get { return _setting.Scn27; }
        set { _setting.Scn27 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File28), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S4")]
    public bool ScannerFile28 {
        get { return _setting.Scn28; }
        set { _setting.Scn28 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File29), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S5")]
    public bool ScannerFile29 {
        get { return _setting.Scn29; }
        set { _setting.Scn29 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File30), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S6")]
    public bool ScannerFile30 {
        get { return _setting.Scn30; }
        set { _setting.Scn30 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File31), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S7")]
    public bool ScannerFile31 {
        get { return _setting.Scn31; }
        set { _setting.Scn31 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.ScannerFile), typeof(ViewSettingsCaptions), catScanF)]
    [DialogState(nameof(ViewSettingsCaptions.File32), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("S8")]
    public bool ScannerFile32 {
        get { return _setting.Scn32; }
        set { _setting.Scn32 = value; }
    }
    #endregion

    #region Echo
    /// <summary>
    /// Echo group: four checkboxes tagged E1 to E4, each backed by the member of the same name.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Echo), typeof(ViewSettingsCaptions), catEcho)]
    [DialogState(nameof(ViewSettingsCaptions.Echo1), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("E1")]
    public bool Echo1 {
        get { return _setting.Echo1; }
        set { _setting.Echo1 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.Echo), typeof(ViewSettingsCaptions), catEcho)]
    [DialogState(nameof(ViewSettingsCaptions.Echo2), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("E2")]
    public bool Echo2 {
        get { return _setting.Echo2; }
        set { _setting.Echo2 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.Echo), typeof(ViewSettingsCaptions), catEcho)]
    [DialogState(nameof(ViewSettingsCaptions.Echo3), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("E3")]
    public bool Echo3 {
        get { return _setting.Echo3; }
        set { _setting.Echo3 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.Echo), typeof(ViewSettingsCaptions), catEcho)]
    [DialogState(nameof(ViewSettingsCaptions.Echo4), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("E4")]
    public bool Echo4 {
        get { return _setting.Echo4; }
        set { _setting.Echo4 = value; }
    }
    #endregion

    #region Mirror
    /// <summary>
    /// Mirror group: four checkboxes tagged M1 to M4, each backed by the member of the same name.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Mirror), typeof(ViewSettingsCaptions), catMirror)]
    [DialogState(nameof(ViewSettingsCaptions.Mirror1), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("M1")]
    public bool Mirror1 {
        get { return _setting.Mirror1; }
        set { _setting.Mirror1 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.Mirror), typeof(ViewSettingsCaptions), catMirror)]
    [DialogState(nameof(ViewSettingsCaptions.Mirror2), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("M2")]
    public bool Mirror2 {
        get { return _setting.Mirror2; }
        set { _setting.Mirror2 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.Mirror), typeof(ViewSettingsCaptions), catMirror)]
    [DialogState(nameof(ViewSettingsCaptions.Mirror3), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("M3")]
    public bool Mirror3 {
        get { return _setting.Mirror3; }
        set { _setting.Mirror3 = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.Mirror), typeof(ViewSettingsCaptions), catMirror)]
    [DialogState(nameof(ViewSettingsCaptions.Mirror4), typeof(ViewSettingsCaptions))]
    [Editor(typeof(ViewSettingsUI.CheckBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ScannerChannel("M4")]
    public bool Mirror4 {
        get { return _setting.Mirror4; }
        set { _setting.Mirror4 = value; }
    }
    #endregion

    #region Scan line
    /// <summary>
    /// The scan line visibility toggle reuses the Show caption key and On/Off labels from
    /// PointShow, but writes ShowScanLines.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.ScanLine), typeof(ViewSettingsCaptions), catScanL)]
    [DialogState(nameof(ViewSettingsCaptions.Show), typeof(ViewSettingsCaptions))]
    [ToggleLabels("On", "Off", typeof(ViewSettingsCaptions))]
    public bool ScanLineShow {
        get { return _setting.ShowScanLines; }
        set { _setting.ShowScanLines = value; }
    }

    /// <summary>
    /// A separate DisplayRangeList from PointDisplayRanges. The list is passed by the same
    /// reference pass-through as the points list.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.ScanLine), typeof(ViewSettingsCaptions), catScanL)]
    [DialogState(nameof(ViewSettingsCaptions.DisplayRanges), typeof(ViewSettingsCaptions))]
    [SaveForEachData("SaveForEachData", typeof(ViewSettingsCaptions))]
    public DisplayRangeList ScanLineDisplayRanges {
        get { return _setting.ScanLineDisplayRanges; }
        set { _setting.ScanLineDisplayRanges = value; }
    }

    /// <summary>
    /// The caption key Color is shared with RouteColor, and only the category separates them in the
    /// grid.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.ScanLine), typeof(ViewSettingsCaptions), catScanL)]
    [DialogState(nameof(ViewSettingsCaptions.Color), typeof(ViewSettingsCaptions))]
    public Color ScanLineColor {
        get { return _setting.ScanLineColor; }
        set { _setting.ScanLineColor = value; }
    }

    /// <summary>
    /// The cursor colour for scan lines, distinct from RouteCursorColor, which writes CursorMark.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.ScanLine), typeof(ViewSettingsCaptions), catScanL)]
    [DialogState(nameof(ViewSettingsCaptions.ScanLineCursorColor), typeof(ViewSettingsCaptions))]
    public Color ScanLineCursorColor {
        get { return _setting.ScanLineCursorColor; }
        set { _setting.ScanLineCursorColor = value; }
    }
    #endregion

    #region Route
    /// <summary>
    /// Text size is limited to 6..48 in the Description, IntRange and Clip call alike.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Route), typeof(ViewSettingsCaptions), catRoute)]
    [DialogState(nameof(ViewSettingsCaptions.TextSize), typeof(ViewSettingsCaptions))]
    [Description("6-48")]
    [IntRange(6, 48)]
    public int RouteTextSize {
        get { return _setting.TextSize; }
        // The text size is clipped to 6..48 before it reaches TextSize.
        set { _setting.TextSize = value.Clip(6, 48); }
    }

    /// <summary>
    /// A bool edited through Classify/SingleColor toggle labels, rather than an enum like
    /// PointColorType.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Route), typeof(ViewSettingsCaptions), catRoute)]
    [DialogState(nameof(ViewSettingsCaptions.ColorType), typeof(ViewSettingsCaptions))]
    [SaveForEachData("SaveForEachData", typeof(ViewSettingsCaptions))]
    [ToggleLabels("Classify", "SingleColor", typeof(ViewSettingsCaptions))]
    public bool RouteColorType {
        // Backed by RouteColorMode, whose name does not match the ColorType caption key used in
        // the grid.
        get { return _setting.RouteColorMode; }
        set { _setting.RouteColorMode = value; }
    }

    /// <summary>
    /// The route colour properties below are plain Color pass-throughs with no validation.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Route), typeof(ViewSettingsCaptions), catRoute)]
    [DialogState(nameof(ViewSettingsCaptions.Color), typeof(ViewSettingsCaptions))]
    public Color RouteColor {
        get { return _setting.RouteColor; }
        set { _setting.RouteColor = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.Route), typeof(ViewSettingsCaptions), catRoute)]
    [DialogState(nameof(ViewSettingsCaptions.SelectedColor), typeof(ViewSettingsCaptions))]
    public Color RouteSelectedColor {
        get { return _setting.SelectedRouteColor; }
        set { _setting.SelectedRouteColor = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.Route), typeof(ViewSettingsCaptions), catRoute)]
    [DialogState(nameof(ViewSettingsCaptions.EditColor), typeof(ViewSettingsCaptions))]
    public Color RouteEditColor {
        get { return _setting.EditRouteColor; }
        set { _setting.EditRouteColor = value; }
    }

    /// <summary>
    /// Shown as the start/end colour but backed by InsRangeColor.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Route), typeof(ViewSettingsCaptions), catRoute)]
    [DialogState(nameof(ViewSettingsCaptions.StartEnd), typeof(ViewSettingsCaptions))]
    public Color RouteStartEndColor {
        // InsRangeColor is the only member this property touches.
        get { return _setting.InsRangeColor; }
        set { _setting.InsRangeColor = value; }
    }

    /// <summary>
    /// The start/end colour used while editing, backed by EditingTimelineMarkColor.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Route), typeof(ViewSettingsCaptions), catRoute)]
    [DialogState(nameof(ViewSettingsCaptions.EditStartEnd), typeof(ViewSettingsCaptions))]
    public Color RouteEditStartEndColor {
        // This writes EditingTimelineMarkColor. Search for that name, not for StartEnd, when
        // following its use.
        get { return _setting.EditingTimelineMarkColor; }
        set { _setting.EditingTimelineMarkColor = value; }
    }

    /// <summary>
    /// The route cursor colour is stored in the member named CursorMark.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Route), typeof(ViewSettingsCaptions), catRoute)]
    [DialogState(nameof(ViewSettingsCaptions.Cursor), typeof(ViewSettingsCaptions))]
    public Color RouteCursorColor {
        // A pass-through to CursorMark, separate from ScanLineCursorColor.
        get { return _setting.CursorMark; }
        set { _setting.CursorMark = value; }
    }
    #endregion

    #region Cross-subview
    /// <summary>
    /// Subview group. The two colour-type properties use the ColorMode enum and map to differently
    /// numbered members.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Subview), typeof(ViewSettingsCaptions), catSubview)]
    [DialogState(nameof(ViewSettingsCaptions.ColorType), typeof(ViewSettingsCaptions))]
    [SaveForEachData("SaveForEachData", typeof(ViewSettingsCaptions))]
    public ColorMode SubviewColorType {
        // SubviewColorType writes Subview1PointColorType.
        get { return _setting.Subview1PointColorType; }
        set { _setting.Subview1PointColorType = value; }
    }

    [LocalizedCategory(nameof(ViewSettingsCaptions.Subview), typeof(ViewSettingsCaptions), catSubview)]
    [DialogState(nameof(ViewSettingsCaptions.ColorTypeCrossSection), typeof(ViewSettingsCaptions))]
    [SaveForEachData("SaveForEachData", typeof(ViewSettingsCaptions))]
    public ColorMode SubviewColorTypeCrossSection {
        // The cross-section colour type writes Subview2PointColorType, so the two subview settings
        // are stored independently.
        get { return _setting.Subview2PointColorType; }
        set { _setting.Subview2PointColorType = value; }
    }

    /// <summary>
    /// A separate point size for the cross-section view, with the same 1 to 10 bounds as PointSize
    /// but its own backing member.
    /// </summary>
    [LocalizedCategory(nameof(ViewSettingsCaptions.Subview), typeof(ViewSettingsCaptions), catSubview)]
    [DialogState(nameof(ViewSettingsCaptions.PointSizeCrossSection), typeof(ViewSettingsCaptions))]
    [Description("1-10")]
    [IntRange(1, 10)]
    public int SubviewPointSizeCrossSection {
        get { return _setting.CrossSectionPointPixelSize; }
        // Clip(1, 10) before storing into CrossSectionPointPixelSize, matching the IntRange and
        // Description above.
        set { _setting.CrossSectionPointPixelSize = value.Clip(1, 10); }
    }
    #endregion
}
