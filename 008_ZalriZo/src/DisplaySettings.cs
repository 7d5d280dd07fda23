/*
 * Holds display options for a point view: visibility flags, point sizes, color ramp names with
 * their value bounds, and many fixed colors. Each option is a field with a default value plus a
 * property tagged with a Setting attribute that pairs a string key with one of three save levels.
 * Every Color property uses SaveGlobally; the visibility flags and ramp settings mostly use
 * SaveAlways; point sizes, display ranges and subview color modes use SaveInProjectAndInBundles.
 * Lookup methods reach the numbered flags and colors through the properties, either by index or by
 * a two-character key. A timeline color is chosen by index modulo eight, and two static helpers
 * build fixed ColorEntry ramps.
 */
#nullable disable

using System;
using System.Drawing;
using TelneTo.Document;
using ChunkBounds = ColorRamp;

internal partial class DisplaySettings
{
  /// <summary>
  /// Points are shown by default. Every property in the class reads and writes its field directly,
  /// with no checks or change notification.
  /// </summary>
  private bool showPoints = true;
  /// <summary>
  /// Point size in pixels, starting at 1. The setter accepts any int, including zero and negative
  /// values.
  /// </summary>
  private int pointPixelSize = 1;
  /// <summary>
  /// This field has no initializer and nullable checks are disabled for the file, so it stays null
  /// until assigned. Readers of PointDisplayRanges should expect null.
  /// </summary>
  private DisplayRangeList pointDisplayRanges;
  /// <summary>
  /// Starts at the enum's zero value.
  /// </summary>
  private ColorType pointColorType;
  /// <summary>
  /// Ramp names start as empty strings rather than null, so the ramp properties return non-null
  /// until a caller assigns null.
  /// </summary>
  private string heightColorRamp = string.Empty;
  /// <summary>
  /// Both height bounds default to 0.0, which gives a zero-width range until they are set. They are
  /// doubles, while the reflectivity and PDOP bounds are floats.
  /// </summary>
  private double heightColorRampRangeMin;
  private double heightColorRampRangeMax;
  private string reflectivityColorRamp = string.Empty;
  /// <summary>
  /// Reflectivity bounds default to 0 through 100.
  /// </summary>
  private float reflectivityRangeMin;
  private float reflectivityRangeMax = 100f;
  private string fovColorRamp = string.Empty;
  /// <summary>
  /// Stored as an int, default 90, with no lower bound kept alongside it.
  /// </summary>
  private int fovMax = 90;
  /// <summary>
  /// Persisted under the key PdopColorRampV2 through the property of that name; the field keeps the
  /// name without the suffix.
  /// </summary>
  private string pdopColorRamp = string.Empty;
  /// <summary>
  /// PDOP bounds default to 0 through 3.
  /// </summary>
  private float pdopRangeMin;
  private float pdopRangeMax = 3f;
  /// <summary>
  /// Thirty-two Scn flags, all true at start, so each is enabled until switched off. GetScanFlag
  /// maps zero-based index 0 to scn1 and index 31 to scn32.
  /// </summary>
  private bool scn1 = true;
  private bool scn2 = true;
  private bool scn3 = true;
  private bool scn4 = true;
  private bool scn5 = true;
  private bool scn6 = true;
  private bool scn7 = true;
  private bool scn8 = true;
  private bool scn9 = true;
  private bool scn10 = true;
  private bool scn11 = true;
  private bool scn12 = true;
  private bool scn13 = true;
  private bool scn14 = true;
  private bool scn15 = true;
  private bool scn16 = true;
  private bool scn17 = true;
  private bool scn18 = true;
  private bool scn19 = true;
  private bool scn20 = true;
  private bool scn21 = true;
  private bool scn22 = true;
  private bool scn23 = true;
  private bool scn24 = true;
  private bool scn25 = true;
  private bool scn26 = true;
  private bool scn27 = true;
  private bool scn28 = true;
  private bool scn29 = true;
  private bool scn30 = true;
  private bool scn31 = true;
  private bool scn32 = true;
  /// <summary>
  /// Four Echo and four Mirror flags, also all true at start; no index lookup method covers them.
  /// </summary>
  private bool echo1 = true;
  private bool echo2 = true;
  private bool echo3 = true;
  private bool echo4 = true;
  private bool mirror1 = true;
  private bool mirror2 = true;
  private bool mirror3 = true;
  private bool mirror4 = true;
  /// <summary>
  /// Scan lines start hidden, the opposite of points.
  /// </summary>
  private bool showScanLines;
  /// <summary>
  /// Null until assigned, like pointDisplayRanges.
  /// </summary>
  private DisplayRangeList scanLineDisplayRanges;
  private Color scanLineColor = Color.Yellow;
  private Color scanLineCursorColor = Color.Green;
  /// <summary>
  /// Starts at the enum's zero value.
  /// </summary>
  private BackgroundMap backgroundType;
  private int textSize = 18;
  /// <summary>
  /// By default the scale bar sits bottom-right and the legend top-right, both at size 3, so they
  /// do not share a corner.
  /// </summary>
  private PopupAnchor scaleBarCorner = PopupAnchor.BottomRight;
  private int scaleBarSize = 3;
  private bool viewScaleBox = true;
  private Color scaleBoxColor = Color.LightGray;
  private PopupAnchor legendCorner = PopupAnchor.TopRight;
  private int legendSize = 3;
  /// <summary>
  /// Off by default.
  /// </summary>
  private bool routeColorMode;
  private Color routeColor = Color.Gray;
  private Color editRouteColor = Color.White;
  private Color selectedRouteColor = Color.Red;
  private Color insRangeColor = Color.LightSalmon;
  private Color editingTimelineMarkColor = Color.Cyan;
  private Color cursorMark = Color.Yellow;
  /// <summary>
  /// Eight ScnFile colors, reached by keys S1 through S8 in GetColorByKey and SetColorByKey. Their
  /// defaults match Timeline1 through Timeline8, except that the third and fourth (Lime, Orange)
  /// are swapped.
  /// </summary>
  private Color scnFile1Color = Color.Cyan;
  private Color scnFile2Color = Color.Magenta;
  private Color scnFile3Color = Color.Lime;
  private Color scnFile4Color = Color.Orange;
  private Color scnFile5Color = Color.Blue;
  private Color scnFile6Color = Color.Red;
  private Color scnFile7Color = Color.Yellow;
  private Color scnFile8Color = Color.Green;
  /// <summary>
  /// The Echo and Mirror colors share one default order: Cyan, Magenta, Orange, Lime. This is also
  /// the order of the first four timeline colors. Keys E1–E4 and M1–M4 reach them.
  /// </summary>
  private Color echoNo1Color = Color.Cyan;
  private Color echoNo2Color = Color.Magenta;
  private Color echoNo3Color = Color.Orange;
  private Color echoNo4Color = Color.Lime;
  private Color mirrorNo1Color = Color.Cyan;
  private Color mirrorNo2Color = Color.Magenta;
  private Color mirrorNo3Color = Color.Orange;
  private Color mirrorNo4Color = Color.Lime;
  /// <summary>
  /// Eight timeline colors, chosen by GetTimelineColor as the index modulo eight.
  /// </summary>
  private Color timeline1Color = Color.Cyan;
  private Color timeline2Color = Color.Magenta;
  private Color timeline3Color = Color.Orange;
  private Color timeline4Color = Color.Lime;
  private Color timeline5Color = Color.Blue;
  private Color timeline6Color = Color.Red;
  private Color timeline7Color = Color.Yellow;
  private Color timeline8Color = Color.Green;
  /// <summary>
  /// Both subview color modes start at the enum's zero value.
  /// </summary>
  private ColorMode subview1PointColorType;
  private ColorMode subview2PointColorType;
  /// <summary>
  /// Cross-section points default to 2 pixels, against 1 for the main point size.
  /// </summary>
  private int crossSectionPointPixelSize = 2;

  /// <summary>
  /// Each Setting attribute names its key as a literal string, so renaming the property does not
  /// change the persisted key.
  /// </summary>
  [Setting("ShowPoints", MSettingSaveLevels.SaveAlways)]
  public bool ShowPoints
  {
    get => this.showPoints;
    set => this.showPoints = value;
  }

  /// <summary>
  /// The point pixel sizes use SaveInProjectAndInBundles, while TextSize, ScaleBarSize and
  /// LegendSize use SaveGlobally.
  /// </summary>
  [Setting("PointPixelSize", MSettingSaveLevels.SaveInProjectAndInBundles)]
  public int PointPixelSize
  {
    get => this.pointPixelSize;
    set => this.pointPixelSize = value;
  }

  [Setting("PointDisplayRanges", MSettingSaveLevels.SaveInProjectAndInBundles)]
  public DisplayRangeList PointDisplayRanges
  {
    get => this.pointDisplayRanges;
    set => this.pointDisplayRanges = value;
  }

  [Setting("PointColorType", MSettingSaveLevels.SaveInProjectAndInBundles)]
  public ColorType PointColorType
  {
    get => this.pointColorType;
    set => this.pointColorType = value;
  }

  /// <summary>
  /// Ramp names and their bounds use SaveAlways. The bounds are stored independently, so a minimum
  /// larger than the maximum is accepted.
  /// </summary>
  [Setting("HeightColorRamp", MSettingSaveLevels.SaveAlways)]
  public string HeightColorRamp
  {
    get => this.heightColorRamp;
    set => this.heightColorRamp = value;
  }

  [Setting("HeightColorRampRangeMin", MSettingSaveLevels.SaveAlways)]
  public double HeightColorRampRangeMin
  {
    get => this.heightColorRampRangeMin;
    set => this.heightColorRampRangeMin = value;
  }

  [Setting("HeightColorRampRangeMax", MSettingSaveLevels.SaveAlways)]
  public double HeightColorRampRangeMax
  {
    get => this.heightColorRampRangeMax;
    set => this.heightColorRampRangeMax = value;
  }

  [Setting("ReflectivityColorRamp", MSettingSaveLevels.SaveAlways)]
  public string ReflectivityColorRamp
  {
    get => this.reflectivityColorRamp;
    set => this.reflectivityColorRamp = value;
  }

  [Setting("ReflectivityRangeMin", MSettingSaveLevels.SaveAlways)]
  public float ReflectivityRangeMin
  {
    get => this.reflectivityRangeMin;
    set => this.reflectivityRangeMin = value;
  }

  [Setting("ReflectivityRangeMax", MSettingSaveLevels.SaveAlways)]
  public float ReflectivityRangeMax
  {
    get => this.reflectivityRangeMax;
    set => this.reflectivityRangeMax = value;
  }

  [Setting("FovColorRamp", MSettingSaveLevels.SaveAlways)]
  public string FovColorRamp
  {
    get => this.fovColorRamp;
    set => this.fovColorRamp = value;
  }

  [Setting("FovMax", MSettingSaveLevels.SaveAlways)]
  public int FovMax
  {
    get => this.fovMax;
    set => this.fovMax = value;
  }

  /// <summary>
  /// The key and property carry a V2 suffix that the backing field lacks, so a lookup by key must
  /// use PdopColorRampV2.
  /// </summary>
  [Setting("PdopColorRampV2", MSettingSaveLevels.SaveAlways)]
  public string PdopColorRampV2
  {
    get => this.pdopColorRamp;
    set => this.pdopColorRamp = value;
  }

  [Setting("PdopRangeMin", MSettingSaveLevels.SaveAlways)]
  public float PdopRangeMin
  {
    get => this.pdopRangeMin;
    set => this.pdopRangeMin = value;
  }

  [Setting("PdopRangeMax", MSettingSaveLevels.SaveAlways)]
  public float PdopRangeMax
  {
    get => this.pdopRangeMax;
    set => this.pdopRangeMax = value;
  }

  /// <summary>
  /// Scn1 through Scn32 follow one pattern, and GetScanFlag reads through these properties rather
  /// than the fields.
  /// </summary>
  [Setting("Scn1", MSettingSaveLevels.SaveAlways)]
  public bool Scn1
  {
    get => this.scn1;
    set => this.scn1 = value;
  }

  [Setting("Scn2", MSettingSaveLevels.SaveAlways)]
  public bool Scn2
  {
    get => this.scn2;
    set => this.scn2 = value;
  }

  [Setting("Scn3", MSettingSaveLevels.SaveAlways)]
  public bool Scn3
  {
    get => this.scn3;
    set => this.scn3 = value;
  }

  [Setting("Scn4", MSettingSaveLevels.SaveAlways)]
  public bool Scn4
  {
    get => this.scn4;
    set => this.scn4 = value;
  }

  [Setting("Scn5", MSettingSaveLevels.SaveAlways)]
  public bool Scn5
  {
    get => this.scn5;
    set => this.scn5 = value;
  }

  [Setting("Scn6", MSettingSaveLevels.SaveAlways)]
  public bool Scn6
  {
    get => this.scn6;
    set => this.scn6 = value;
  }

  [Setting("Scn7", MSettingSaveLevels.SaveAlways)]
  public bool Scn7
  {
    get => this.scn7;
    set => this.scn7 = value;
  }

  [Setting("Scn8", MSettingSaveLevels.SaveAlways)]
  public bool Scn8
  {
    get => this.scn8;
    set => this.scn8 = value;
  }

  [Setting("Scn9", MSettingSaveLevels.SaveAlways)]
  public bool Scn9
  {
    get => this.scn9;
    set => this.scn9 = value;
  }

  [Setting("Scn10", MSettingSaveLevels.SaveAlways)]
  public bool Scn10
  {
    get => this.scn10;
    set => this.scn10 = value;
  }

  [Setting("Scn11", MSettingSaveLevels.SaveAlways)]
  public bool Scn11
  {
    get => this.scn11;
    set => this.scn11 = value;
  }

  [Setting("Scn12", MSettingSaveLevels.SaveAlways)]
  public bool Scn12
  {
    get => this.scn12;
    set => this.scn12 = value;
  }

  [Setting("Scn13", MSettingSaveLevels.SaveAlways)]
  public bool Scn13
  {
    get => this.scn13;
    set => this.scn13 = value;
  }

  [Setting("Scn14", MSettingSaveLevels.SaveAlways)]
  public bool Scn14
  {
    get => this.scn14;
    set => this.scn14 = value;
  }

  [Setting("Scn15", MSettingSaveLevels.SaveAlways)]
  public bool Scn15
  {
    get => this.scn15;
    set => this.scn15 = value;
  }

  [Setting("Scn16", MSettingSaveLevels.SaveAlways)]
  public bool Scn16
  {
    get => this.scn16;
    set => this.scn16 = value;
  }

  [Setting("Scn17", MSettingSaveLevels.SaveAlways)]
  public bool Scn17
  {
    get => this.scn17;
    set => this.scn17 = value;
  }

  [Setting("Scn18", MSettingSaveLevels.SaveAlways)]
  public bool Scn18
  {
    get => this.scn18;
    set => this.scn18 = value;
  }

  [Setting("Scn19", MSettingSaveLevels.SaveAlways)]
  public bool Scn19
  {
    get => this.scn19;
    set => this.scn19 = value;
  }

  [Setting("Scn20", MSettingSaveLevels.SaveAlways)]
  public bool Scn20
  {
    get => this.scn20;
    set => this.scn20 = value;
  }

  [Setting("Scn21", MSettingSaveLevels.SaveAlways)]
  public bool Scn21
  {
    get => this.scn21;
    set => this.scn21 = value;
  }

  [Setting("Scn22", MSettingSaveLevels.SaveAlways)]
  public bool Scn22
  {
    get => this.scn22;
    set => this.scn22 = value;
  }

  [Setting("Scn23", MSettingSaveLevels.SaveAlways)]
  public bool Scn23
  {
    get => this.scn23;
    set => this.scn23 = value;
  }

  [Setting("Scn24", MSettingSaveLevels.SaveAlways)]
  public bool Scn24
  {
    get => this.scn24;
    set => this.scn24 = value;
  }

  [Setting("Scn25", MSettingSaveLevels.SaveAlways)]
  public bool Scn25
  {
    get => this.scn25;
    set => this.scn25 = value;
  }

  [Setting("Scn26", MSettingSaveLevels.SaveAlways)]
  public bool Scn26
  {
    get => this.scn26;
    set => this.scn26 = value;
  }

  [Setting("Scn27", MSettingSaveLevels.SaveAlways)]
  public bool Scn27
  {
    get => this.scn27;
    set => this.scn27 = value;
  }

  [Setting("Scn28", MSettingSaveLevels.SaveAlways)]
  public bool Scn28
  {
    get => this.scn28;
    set => this.scn28 = value;
  }

  [Setting("Scn29", MSettingSaveLevels.SaveAlways)]
  public bool Scn29
  {
    get => this.scn29;
    set => this.scn29 = value;
  }

  [Setting("Scn30", MSettingSaveLevels.SaveAlways)]
  public bool Scn30
  {
    get => this.scn30;
    set => this.scn30 = value;
  }

  [Setting("Scn31", MSettingSaveLevels.SaveAlways)]
  public bool Scn31
  {
    get => this.scn31;
    set => this.scn31 = value;
  }

  [Setting("Scn32", MSettingSaveLevels.SaveAlways)]
  public bool Scn32
  {
    get => this.scn32;
    set => this.scn32 = value;
  }

  [Setting("Echo1", MSettingSaveLevels.SaveAlways)]
  public bool Echo1
  {
    get => this.echo1;
    set => this.echo1 = value;
  }

  [Setting("Echo2", MSettingSaveLevels.SaveAlways)]
  public bool Echo2
  {
    get => this.echo2;
    set => this.echo2 = value;
  }

  [Setting("Echo3", MSettingSaveLevels.SaveAlways)]
  public bool Echo3
  {
    get => this.echo3;
    set => this.echo3 = value;
  }

  [Setting("Echo4", MSettingSaveLevels.SaveAlways)]
  public bool Echo4
  {
    get => this.echo4;
    set => this.echo4 = value;
  }

  [Setting("Mirror1", MSettingSaveLevels.SaveAlways)]
  public bool Mirror1
  {
    get => this.mirror1;
    set => this.mirror1 = value;
  }

  [Setting("Mirror2", MSettingSaveLevels.SaveAlways)]
  public bool Mirror2
  {
    get => this.mirror2;
    set => this.mirror2 = value;
  }

  [Setting("Mirror3", MSettingSaveLevels.SaveAlways)]
  public bool Mirror3
  {
    get => this.mirror3;
    set => this.mirror3 = value;
  }

  [Setting("Mirror4", MSettingSaveLevels.SaveAlways)]
  public bool Mirror4
  {
    get => this.mirror4;
    set => this.mirror4 = value;
  }

  /// <summary>
  /// ShowScanLines, ScanLineDisplayRanges and the two scan line colors use three different save
  /// levels, so the parts of scan line display are persisted separately.
  /// </summary>
  [Setting("ShowScanLines", MSettingSaveLevels.SaveAlways)]
  public bool ShowScanLines
  {
    get => this.showScanLines;
    set => this.showScanLines = value;
  }

  [Setting("ScanLineDisplayRanges", MSettingSaveLevels.SaveInProjectAndInBundles)]
  public DisplayRangeList ScanLineDisplayRanges
  {
    get => this.scanLineDisplayRanges;
    set => this.scanLineDisplayRanges = value;
  }

  [Setting("ScanLineColor", MSettingSaveLevels.SaveGlobally)]
  public Color ScanLineColor
  {
    get => this.scanLineColor;
    set => this.scanLineColor = value;
  }

  [Setting("ScanLineCursorColor", MSettingSaveLevels.SaveGlobally)]
  public Color ScanLineCursorColor
  {
    get => this.scanLineCursorColor;
    set => this.scanLineCursorColor = value;
  }

  [Setting("BackgroundType", MSettingSaveLevels.SaveAlways)]
  public BackgroundMap BackgroundType
  {
    get => this.backgroundType;
    set => this.backgroundType = value;
  }

  [Setting("TextSize", MSettingSaveLevels.SaveGlobally)]
  public int TextSize
  {
    get => this.textSize;
    set => this.textSize = value;
  }

  [Setting("ScaleBarCorner", MSettingSaveLevels.SaveGlobally)]
  public PopupAnchor ScaleBarCorner
  {
    get => this.scaleBarCorner;
    set => this.scaleBarCorner = value;
  }

  [Setting("ScaleBarSize", MSettingSaveLevels.SaveGlobally)]
  public int ScaleBarSize
  {
    get => this.scaleBarSize;
    set => this.scaleBarSize = value;
  }

  [Setting("ViewScaleBox", MSettingSaveLevels.SaveGlobally)]
  public bool ViewScaleBox
  {
    get => this.viewScaleBox;
    set => this.viewScaleBox = value;
  }

  [Setting("ScaleBoxColor", MSettingSaveLevels.SaveGlobally)]
  public Color ScaleBoxColor
  {
    get => this.scaleBoxColor;
    set => this.scaleBoxColor = value;
  }

  [Setting("LegendCorner", MSettingSaveLevels.SaveGlobally)]
  public PopupAnchor LegendCorner
  {
    get => this.legendCorner;
    set => this.legendCorner = value;
  }

  [Setting("LegendSize", MSettingSaveLevels.SaveGlobally)]
  public int LegendSize
  {
    get => this.legendSize;
    set => this.legendSize = value;
  }

  [Setting("RouteColorMode", MSettingSaveLevels.SaveAlways)]
  public bool RouteColorMode
  {
    get => this.routeColorMode;
    set => this.routeColorMode = value;
  }

  [Setting("RouteColor", MSettingSaveLevels.SaveGlobally)]
  public Color RouteColor
  {
    get => this.routeColor;
    set => this.routeColor = value;
  }

  [Setting("EditRouteColor", MSettingSaveLevels.SaveGlobally)]
  public Color EditRouteColor
  {
    get => this.editRouteColor;
    set => this.editRouteColor = value;
  }

  [Setting("SelectedRouteColor", MSettingSaveLevels.SaveGlobally)]
  public Color SelectedRouteColor
  {
    get => this.selectedRouteColor;
    set => this.selectedRouteColor = value;
  }

  [Setting("InsRangeColor", MSettingSaveLevels.SaveGlobally)]
  public Color InsRangeColor
  {
    get => this.insRangeColor;
    set => this.insRangeColor = value;
  }

  [Setting("EditingTimelineMarkColor", MSettingSaveLevels.SaveGlobally)]
  public Color EditingTimelineMarkColor
  {
    get => this.editingTimelineMarkColor;
    set => this.editingTimelineMarkColor = value;
  }

  [Setting("CursorMark", MSettingSaveLevels.SaveGlobally)]
  public Color CursorMark
  {
    get => this.cursorMark;
    set => this.cursorMark = value;
  }

  [Setting("ScnFile1Color", MSettingSaveLevels.SaveGlobally)]
  public Color ScnFile1Color
  {
    get => this.scnFile1Color;
    set => this.scnFile1Color = value;
  }

  [Setting("ScnFile2Color", MSettingSaveLevels.SaveGlobally)]
  public Color ScnFile2Color
  {
    get => this.scnFile2Color;
    set => this.scnFile2Color = value;
  }

  [Setting("ScnFile3Color", MSettingSaveLevels.SaveGlobally)]
  public Color ScnFile3Color
  {
    get => this.scnFile3Color;
    set => this.scnFile3Color = value;
  }

  [Setting("ScnFile4Color", MSettingSaveLevels.SaveGlobally)]
  public Color ScnFile4Color
  {
    get => this.scnFile4Color;
    set => this.scnFile4Color = value;
  }

  [Setting("ScnFile5Color", MSettingSaveLevels.SaveGlobally)]
  public Color ScnFile5Color
  {
    get => this.scnFile5Color;
    set => this.scnFile5Color = value;
  }

  [Setting("ScnFile6Color", MSettingSaveLevels.SaveGlobally)]
  public Color ScnFile6Color
  {
    get => this.scnFile6Color;
    set => this.scnFile6Color = value;
  }

  [Setting("ScnFile7Color", MSettingSaveLevels.SaveGlobally)]
  public Color ScnFile7Color
  {
    get => this.scnFile7Color;
    set => this.scnFile7Color = value;
  }

  [Setting("ScnFile8Color", MSettingSaveLevels.SaveGlobally)]
  public Color ScnFile8Color
  {
    get => this.scnFile8Color;
    set => this.scnFile8Color = value;
  }

  [Setting("EchoNo1Color", MSettingSaveLevels.SaveGlobally)]
  public Color EchoNo1Color
  {
    get => this.echoNo1Color;
    set => this.echoNo1Color = value;
  }

  [Setting("EchoNo2Color", MSettingSaveLevels.SaveGlobally)]
  public Color EchoNo2Color
  {
    get => this.echoNo2Color;
    set => this.echoNo2Color = value;
  }

  [Setting("EchoNo3Color", MSettingSaveLevels.SaveGlobally)]
  public Color EchoNo3Color
  {
    get => this.echoNo3Color;
    set => this.echoNo3Color = value;
  }

  [Setting("EchoNo4Color", MSettingSaveLevels.SaveGlobally)]
  public Color EchoNo4Color
  {
    get => this.echoNo4Color;
    set => this.echoNo4Color = value;
  }

  [Setting("MirrorNo1Color", MSettingSaveLevels.SaveGlobally)]
  public Color MirrorNo1Color
  {
    get => this.mirrorNo1Color;
    set => this.mirrorNo1Color = value;
  }

  [Setting("MirrorNo2Color", MSettingSaveLevels.SaveGlobally)]
  public Color MirrorNo2Color
  {
    get => this.mirrorNo2Color;
    set => this.mirrorNo2Color = value;
  }

  [Setting("MirrorNo3Color", MSettingSaveLevels.SaveGlobally)]
  public Color MirrorNo3Color
  {
    get => this.mirrorNo3Color;
    set => this.mirrorNo3Color = value;
  }

  [Setting("MirrorNo4Color", MSettingSaveLevels.SaveGlobally)]
  public Color MirrorNo4Color
  {
    get => this.mirrorNo4Color;
    set => this.mirrorNo4Color = value;
  }

  [Setting("Timeline1Color", MSettingSaveLevels.SaveGlobally)]
  public Color Timeline1Color
  {
    get => this.timeline1Color;
    set => this.timeline1Color = value;
  }

  [Setting("Timeline2Color", MSettingSaveLevels.SaveGlobally)]
  public Color Timeline2Color
  {
    get => this.timeline2Color;
    set => this.timeline2Color = value;
  }

  [Setting("Timeline3Color", MSettingSaveLevels.SaveGlobally)]
  public Color Timeline3Color
  {
    get => this.timeline3Color;
    set => this.timeline3Color = value;
  }

  [Setting("Timeline4Color", MSettingSaveLevels.SaveGlobally)]
  public Color Timeline4Color
  {
    get => this.timeline4Color;
    set => this.timeline4Color = value;
  }

  [Setting("Timeline5Color", MSettingSaveLevels.SaveGlobally)]
  public Color Timeline5Color
  {
    get => this.timeline5Color;
    set => this.timeline5Color = value;
  }

  [Setting("Timeline6Color", MSettingSaveLevels.SaveGlobally)]
  public Color Timeline6Color
  {
    get => this.timeline6Color;
    set => this.timeline6Color = value;
  }

  [Setting("Timeline7Color", MSettingSaveLevels.SaveGlobally)]
  public Color Timeline7Color
  {
    get => this.timeline7Color;
    set => this.timeline7Color = value;
  }

  [Setting("Timeline8Color", MSettingSaveLevels.SaveGlobally)]
  public Color Timeline8Color
  {
    get => this.timeline8Color;
    set => this.timeline8Color = value;
  }

  /// <summary>
  /// The subview color types use ColorMode, a different type from the ColorType used by
  /// PointColorType.
  /// </summary>
  [Setting("Subview1PointColorType", MSettingSaveLevels.SaveInProjectAndInBundles)]
  public ColorMode Subview1PointColorType
  {
    get => this.subview1PointColorType;
    set => this.subview1PointColorType = value;
  }

  [Setting("Subview2PointColorType", MSettingSaveLevels.SaveInProjectAndInBundles)]
  public ColorMode Subview2PointColorType
  {
    get => this.subview2PointColorType;
    set => this.subview2PointColorType = value;
  }

  [Setting("CrossSectionPointPixelSize", MSettingSaveLevels.SaveInProjectAndInBundles)]
  public int CrossSectionPointPixelSize
  {
    get => this.crossSectionPointPixelSize;
    set => this.crossSectionPointPixelSize = value;
  }

  /// <summary>
  /// The four properties below use the ChunkBounds alias, whose target is ColorRamp. Unlike the
  /// public properties above, they carry no Setting attribute. They read and write dyo, dyp, dyq
  /// and dyr directly.
  /// </summary>
  internal ChunkBounds Subview1Options
  {
    get => this.dyo;
    set => this.dyo = value;
  }

  internal ChunkBounds Subview2Options
  {
    get => this.dyp;
    set => this.dyp = value;
  }

  internal ChunkBounds CrossSectionOptions
  {
    get => this.dyq;
    set => this.dyq = value;
  }

  internal ChunkBounds MapOptions
  {
    get => this.dyr;
    set => this.dyr = value;
  }

  /// <summary>
  /// Returns the Scn flag one higher than the zero-based index, reading through the properties. For
  /// example, index 0 returns Scn1, index 5 returns Scn6 and index 31 returns Scn32.
  /// </summary>
  internal bool GetScanFlag(int index)
  {
    switch (index)
    {
      case 0:
        return this.Scn1;
      case 1:
        return this.Scn2;
      case 2:
        return this.Scn3;
      case 3:
        return this.Scn4;
      case 4:
        return this.Scn5;
      case 5:
        return this.Scn6;
      case 6:
        return this.Scn7;
      case 7:
        return this.Scn8;
      case 8:
        return this.Scn9;
      case 9:
        return this.Scn10;
      case 10:
        return this.Scn11;
      case 11:
        return this.Scn12;
      case 12:
        return this.Scn13;
      case 13:
        return this.Scn14;
      case 14:
        return this.Scn15;
      case 15:
        return this.Scn16;
      case 16:
        return this.Scn17;
      case 17:
        return this.Scn18;
      case 18:
        return this.Scn19;
      case 19:
        return this.Scn20;
      case 20:
        return this.Scn21;
      case 21:
        return this.Scn22;
      case 22:
        return this.Scn23;
      case 23:
        return this.Scn24;
      case 24:
        return this.Scn25;
      case 25:
        return this.Scn26;
      case 26:
        return this.Scn27;
      case 27:
        return this.Scn28;
      case 28:
        return this.Scn29;
      case 29:
        return this.Scn30;
      case 30:
        return this.Scn31;
      case 31:
        return this.Scn32;
      // Any index below 0 or above 31 throws ArgumentOutOfRangeException, so callers iterate 0
      // through 31.
      default:
        throw new ArgumentOutOfRangeException(nameof (index));
    }
  }

  /// <summary>
  /// Resolves a key to one of the sixteen Echo, Mirror or ScnFile colors. The first character picks
  /// the group ('E', 'M' or 'S', case-sensitive) and the second a digit: 1–4 for E and M, 1–8 for
  /// S. For example, 'M3' returns MirrorNo3Color. Characters past the second are ignored, so 'S2x'
  /// resolves like 'S2'.
  /// </summary>
  internal Color GetColorByKey(string key)
  {
    // The key is indexed before any check, so a null key throws NullReferenceException. An empty
    // or one-character key throws IndexOutOfRangeException rather than
    // ArgumentOutOfRangeException.
    switch (key[0])
    {
      case 'E':
        switch (key[1])
        {
          case '1':
            return this.EchoNo1Color;
          case '2':
            return this.EchoNo2Color;
          case '3':
            return this.EchoNo3Color;
          case '4':
            return this.EchoNo4Color;
        }
        // An unmatched digit breaks out to the throw below rather than trying another group.
        break;
      case 'M':
        switch (key[1])
        {
          case '1':
            return this.MirrorNo1Color;
          case '2':
            return this.MirrorNo2Color;
          case '3':
            return this.MirrorNo3Color;
          case '4':
            return this.MirrorNo4Color;
        }
        break;
      case 'S':
        switch (key[1])
        {
          case '1':
            return this.ScnFile1Color;
          case '2':
            return this.ScnFile2Color;
          case '3':
            return this.ScnFile3Color;
          case '4':
            return this.ScnFile4Color;
          case '5':
            return this.ScnFile5Color;
          case '6':
            return this.ScnFile6Color;
          case '7':
            return this.ScnFile7Color;
          case '8':
            return this.ScnFile8Color;
        }
        break;
    }
    // Reached for an unknown group letter or digit, for example 'E5', 'S9' or a lowercase 'e1'.
    // Timeline colors have no key here.
    throw new ArgumentOutOfRangeException(nameof (key));
  }

  /// <summary>
  /// Accepts the same key grammar that GetColorByKey reads, so a key resolves to the same property
  /// in both. An unknown key throws ArgumentOutOfRangeException before any color has been changed.
  /// </summary>
  internal void SetColorByKey(string key, Color color)
  {
    // As in GetColorByKey, a null, empty or one-character key fails on indexing before reaching
    // the throw below.
    switch (key[0])
    {
      case 'E':
        switch (key[1])
        {
          case '1':
            this.EchoNo1Color = color;
            return;
          case '2':
            this.EchoNo2Color = color;
            return;
          case '3':
            this.EchoNo3Color = color;
            return;
          case '4':
            this.EchoNo4Color = color;
            return;
        }
        break;
      case 'M':
        switch (key[1])
        {
          case '1':
            this.MirrorNo1Color = color;
            return;
          case '2':
            this.MirrorNo2Color = color;
            return;
          case '3':
            this.MirrorNo3Color = color;
            return;
          case '4':
            this.MirrorNo4Color = color;
            return;
        }
        break;
      case 'S':
        switch (key[1])
        {
          case '1':
            this.ScnFile1Color = color;
            return;
          case '2':
            this.ScnFile2Color = color;
            return;
          case '3':
            this.ScnFile3Color = color;
            return;
          case '4':
            this.ScnFile4Color = color;
            return;
          case '5':
            this.ScnFile5Color = color;
            return;
          case '6':
            this.ScnFile6Color = color;
            return;
          case '7':
            this.ScnFile7Color = color;
            return;
          case '8':
            this.ScnFile8Color = color;
            return;
        }
        break;
    }
    // Reached only when no group and digit matched, so no property has been written.
    throw new ArgumentOutOfRangeException(nameof (key));
  }

  /// <summary>
  /// Cycles through the eight timeline colors by index and never throws. For example, index 10
  /// gives 10 % 8 = 2 and returns Timeline3Color, and index 8 wraps back to Timeline1Color.
  /// </summary>
  internal Color GetTimelineColor(int index)
  {
    // The C# remainder keeps the sign of the dividend. A negative index such as -3 yields -3,
    // matches no case and returns Timeline8Color from the default branch, while -8 yields 0 and
    // returns Timeline1Color.
    switch (index % 8)
    {
      case 0:
        return this.Timeline1Color;
      case 1:
        return this.Timeline2Color;
      case 2:
        return this.Timeline3Color;
      case 3:
        return this.Timeline4Color;
      case 4:
        return this.Timeline5Color;
      case 5:
        return this.Timeline6Color;
      case 6:
        return this.Timeline7Color;
      // The default branch covers remainder 7 and also every negative remainder.
      default:
        return this.Timeline8Color;
    }
  }

  /// <summary>
  /// Builds four stops evenly spaced over 0 to 1 in ascending order: Blue at 0, Green at 1/3,
  /// Yellow at 2/3 and Red at 1. Each call returns a new array, so callers do not share it.
  /// </summary>
  private static ColorEntry[] CreateRainbowRamp()
  {
    return new ColorEntry[4]
    {
      new ColorEntry(0.0, Color.Blue),
      new ColorEntry(1.0 / 3.0, Color.Green),
      new ColorEntry(2.0 / 3.0, Color.Yellow),
      new ColorEntry(1.0, Color.Red)
    };
  }

  /// <summary>
  /// Two stops, Black at 0 and White at 1, using the same 0-to-1 position range as the rainbow
  /// ramp. Each call returns a new array.
  /// </summary>
  private static ColorEntry[] CreateGrayRamp()
  {
    return new ColorEntry[2]
    {
      new ColorEntry(0.0, Color.Black),
      new ColorEntry(1.0, Color.White)
    };
  }
}
