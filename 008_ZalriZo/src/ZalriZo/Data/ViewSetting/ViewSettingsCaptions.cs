/*
 * Supplies the display captions for view settings as static read-only strings, each taken from a
 * generated resource property when the class is first initialized. Most fields copy one resource
 * entry directly. The File1 to File32 captions are built by appending a formatted number to one
 * shared resource entry. Nothing here changes after initialization, so callers only read these
 * fields.
 */
namespace ZalriZo.Data.ViewSetting
{
    /// <summary>
    /// These are static readonly rather than const because resource lookups and TextFormatter calls
    /// are runtime values. The initializers run once, in textual order, on first use of any member,
    /// so the text is fixed from then on and is never re-read. If any initializer throws, for
    /// example inside TextFormatter.FormatNumber, every access to any field of this class then
    /// fails with a TypeInitializationException, not just access to the failing field.
    /// </summary>
    internal static class ViewSettingsCaptions
    {
        #region Backgroundmaps
        /// <summary>
        /// Each background map caption is its own resource entry, so adding a map choice means
        /// adding both a resource entry and a field here.
        /// </summary>
        internal static readonly string None = Properties.Resources.glx;
        internal static readonly string MapBoxStreets = Properties.Resources.glo;
        internal static readonly string MapBoxSatellite = Properties.Resources.gln;
        internal static readonly string GsiMap = Properties.Resources.gkg;
        #endregion


        #region Coloring
        /// <summary>
        /// Several coloring modes have matching ramp and range labels further down: Height with
        /// HeightColorRamp, Reflectivity with ReflectivityRangeMin and Max, Fov with FovMax, and
        /// Pdop with PdopRangeMin and Max. Those labels read their own entries, so changing a
        /// mode's text here does not change them.
        /// </summary>
        internal static readonly string Height = Properties.Resources.gkh;
        internal static readonly string Reflectivity = Properties.Resources.gnd;
        internal static readonly string ScannerFile = Properties.Resources.goh;
        internal static readonly string EchoNo = Properties.Resources.gjc;
        internal static readonly string MirrorNo = Properties.Resources.glu;
        internal static readonly string Timeline = Properties.Resources.gpd;
        internal static readonly string Fov = Properties.Resources.gkc;
        internal static readonly string Pdop = Properties.Resources.gmk;
        internal static readonly string Color = Properties.Resources.gie;
        #endregion

        #region Times
        internal static readonly string SameAsMainView = Properties.Resources.gnv;
        internal static readonly string AllTimes = Properties.Resources.ghf;
        internal static readonly string CheckedTimes = Properties.Resources.ghu;
        internal static readonly string SelectedTime = Properties.Resources.gol;
        #endregion

        /// <summary>
        /// These four corner captions sit outside any region. ScaleBarPosition and LegendPosition
        /// below are separate label entries and do not derive from these texts.
        /// </summary>
        internal static readonly string LeftTop = Properties.Resources.glj;
        internal static readonly string LeftBottom = Properties.Resources.gli;
        internal static readonly string RightTop = Properties.Resources.gno;
        internal static readonly string RightBottom = Properties.Resources.gnn;

        /// <summary>
        /// Hide/Show and On/Off each come from two different resource entries, so each pair's
        /// wording is set in two places. Classify and SingleColor are likewise independent entries.
        /// </summary>
        internal static readonly string Hide = Properties.Resources.gkj;
        internal static readonly string Show = Properties.Resources.gom;
        internal static readonly string On = Properties.Resources.gmc;
        internal static readonly string Off = Properties.Resources.gmb;
        internal static readonly string Classify = Properties.Resources.ghv;
        internal static readonly string SingleColor = Properties.Resources.gon;

        #region Tab title
        /// <summary>
        /// Echo and Mirror here are distinct from the numbered Echo1 to Echo4 and Mirror1 to
        /// Mirror4 fields further down, which read other resource entries.
        /// </summary>
        internal static readonly string General = Properties.Resources.gkf;
        internal static readonly string Point = Properties.Resources.gms;
        internal static readonly string Echo = Properties.Resources.gix;
        internal static readonly string Mirror = Properties.Resources.glp;
        internal static readonly string Route = Properties.Resources.gnt;
        internal static readonly string Subview = Properties.Resources.gov;
        #endregion

        /// <summary>
        /// These are labels only: the Range, Min, Max, Low and High captions hold text, and no
        /// limits or numeric values live in this class.
        /// </summary>
        internal static readonly string BackgroundMaps = Properties.Resources.gho;
        internal static readonly string ScaleBarPosition = Properties.Resources.goa;
        internal static readonly string ScaleBarSize = Properties.Resources.gob;
        internal static readonly string ScaleBox = Properties.Resources.goc;
        internal static readonly string ScaleBoxColor = Properties.Resources.god;
        internal static readonly string LegendPosition = Properties.Resources.glk;
        internal static readonly string LegendSize = Properties.Resources.gll;
        internal static readonly string Size = Properties.Resources.goo;
        internal static readonly string DisplayRanges = Properties.Resources.gir;
        internal static readonly string HeightColorRamp = Properties.Resources.gki;
        /// <summary>
        /// The height range uses Low/High while reflectivity and PDOP use Min/Max. Each field still
        /// maps to its own resource entry, so the naming difference affects only the field names.
        /// </summary>
        internal static readonly string ColorRampRangeLow = Properties.Resources.gig;
        internal static readonly string ColorRampRangeHigh = Properties.Resources.gif;
        internal static readonly string ReflectivityColorRamp = Properties.Resources.gne;
        internal static readonly string ReflectivityRangeMin = Properties.Resources.gnh;
        internal static readonly string ReflectivityRangeMax = Properties.Resources.gng;
        internal static readonly string FovColorRamp = Properties.Resources.gkd;
        internal static readonly string FovMax = Properties.Resources.gke;
        internal static readonly string PdopColorRamp = Properties.Resources.gml;
        internal static readonly string PdopRangeMin = Properties.Resources.gmn;
        internal static readonly string PdopRangeMax = Properties.Resources.gmm;

        /// <summary>
        /// Each numbered file caption is the shared gjn text followed directly by
        /// TextFormatter.FormatNumber(n). For example, File3 is gjn's text with FormatNumber(3)
        /// appended. No separator is inserted here, so any spacing must come from the resource text
        /// or the formatter.
        /// </summary>
        internal static readonly string File1 = Properties.Resources.gjn + TextFormatter.FormatNumber(1);
        internal static readonly string File2 = Properties.Resources.gjn + TextFormatter.FormatNumber(2);
        internal static readonly string File3 = Properties.Resources.gjn + TextFormatter.FormatNumber(3);
        internal static readonly string File4 = Properties.Resources.gjn + TextFormatter.FormatNumber(4);
        internal static readonly string File5 = Properties.Resources.gjn + TextFormatter.FormatNumber(5);
        internal static readonly string File6 = Properties.Resources.gjn + TextFormatter.FormatNumber(6);
        internal static readonly string File7 = Properties.Resources.gjn + TextFormatter.FormatNumber(7);
        internal static readonly string File8 = Properties.Resources.gjn + TextFormatter.FormatNumber(8);
        internal static readonly string File9 = Properties.Resources.gjn + TextFormatter.FormatNumber(9);
        internal static readonly string File10 = Properties.Resources.gjn + TextFormatter.FormatNumber(10);
        internal static readonly string File11 = Properties.Resources.gjn + TextFormatter.FormatNumber(11);
        internal static readonly string File12 = Properties.Resources.gjn + TextFormatter.FormatNumber(12);
        internal static readonly string File13 = Properties.Resources.gjn + TextFormatter.FormatNumber(13);
        internal static readonly string File14 = Properties.Resources.gjn + TextFormatter.FormatNumber(14);
        internal static readonly string File15 = Properties.Resources.gjn + TextFormatter.FormatNumber(15);
        internal static readonly string File16 = Properties.Resources.gjn + TextFormatter.FormatNumber(16);
        internal static readonly string File17 = Properties.Resources.gjn + TextFormatter.FormatNumber(17);
        internal static readonly string File18 = Properties.Resources.gjn + TextFormatter.FormatNumber(18);
        internal static readonly string File19 = Properties.Resources.gjn + TextFormatter.FormatNumber(19);
        internal static readonly string File20 = Properties.Resources.gjn + TextFormatter.FormatNumber(20);
        internal static readonly string File21 = Properties.Resources.gjn + TextFormatter.FormatNumber(21);
        internal static readonly string File22 = Properties.Resources.gjn + TextFormatter.FormatNumber(22);
        internal static readonly string File23 = Properties.Resources.gjn + TextFormatter.FormatNumber(23);
        internal static readonly string File24 = Properties.Resources.gjn + TextFormatter.FormatNumber(24);
        internal static readonly string File25 = Properties.Resources.gjn + TextFormatter.FormatNumber(25);
        internal static readonly string File26 = Properties.Resources.gjn + TextFormatter.FormatNumber(26);
        internal static readonly string File27 = Properties.Resources.gjn + TextFormatter.FormatNumber(27);
        internal static readonly string File28 = Properties.Resources.gjn + TextFormatter.FormatNumber(28);
        internal static readonly string File29 = Properties.Resources.gjn + TextFormatter.FormatNumber(29);
        internal static readonly string File30 = Properties.Resources.gjn + TextFormatter.FormatNumber(30);
        internal static readonly string File31 = Properties.Resources.gjn + TextFormatter.FormatNumber(31);
        /// <summary>
        /// File32 is the last numbered caption. Nothing here generates captions by index, so a 33rd
        /// would need a new field in the same pattern.
        /// </summary>
        internal static readonly string File32 = Properties.Resources.gjn + TextFormatter.FormatNumber(32);

        /// <summary>
        /// Unlike the File captions, Echo1 to Echo4 each read their own resource entry rather than
        /// appending a number, so their numbering lives entirely in the resource text.
        /// </summary>
        internal static readonly string Echo1 = Properties.Resources.giy;
        internal static readonly string Echo2 = Properties.Resources.giz;
        internal static readonly string Echo3 = Properties.Resources.gja;
        internal static readonly string Echo4 = Properties.Resources.gjb;
        /// <summary>
        /// Mirror1 to Mirror4 follow the same per-entry scheme as the echo captions, with four
        /// separate entries.
        /// </summary>
        internal static readonly string Mirror1 = Properties.Resources.glq;
        internal static readonly string Mirror2 = Properties.Resources.glr;
        internal static readonly string Mirror3 = Properties.Resources.gls;
        internal static readonly string Mirror4 = Properties.Resources.glt;
        internal static readonly string TextSize = Properties.Resources.gpb;
        internal static readonly string ColorType = Properties.Resources.gih;
        internal static readonly string SelectedColor = Properties.Resources.gok;
        internal static readonly string EditColor = Properties.Resources.gje;
        /// <summary>
        /// StartEnd and EditStartEnd, like SelectedColor and EditColor, are independent entries.
        /// Nothing links a caption to its Edit counterpart, so both must be kept consistent by
        /// hand.
        /// </summary>
        internal static readonly string StartEnd = Properties.Resources.got;
        internal static readonly string EditStartEnd = Properties.Resources.gjf;
        internal static readonly string Cursor = Properties.Resources.gil;
        internal static readonly string ScanLine = Properties.Resources.gof;
        internal static readonly string ScanLineCursorColor = Properties.Resources.gog;
        /// <summary>
        /// The cross-section variants are separate entries from ColorType and the general Size
        /// caption, so their wording is maintained apart from those.
        /// </summary>
        internal static readonly string ColorTypeCrossSection = Properties.Resources.gii;
        internal static readonly string PointSizeCrossSection = Properties.Resources.gmt;
        internal static readonly string SaveForEachData = Properties.Resources.gny;
    }
}
