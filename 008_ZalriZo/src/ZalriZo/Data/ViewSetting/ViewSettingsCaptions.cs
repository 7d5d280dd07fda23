namespace ZalriZo.Data.ViewSetting
{
    /// <summary>
    /// All fields are static readonly, so each caption is read from the resources once, when the
    /// type is first initialised, and then stays fixed for the life of the process. Switching the
    /// UI culture after that point does not change these captions; only captions read directly from
    /// the resources at the time of use would follow the new culture. If any resource lookup or
    /// number format throws here, the type initialiser fails and every later access to this class
    /// throws TypeInitializationException for the rest of the app domain.
    /// </summary>
    internal static class ViewSettingsCaptions
    {
        #region Backgroundmaps
        /// <summary>
        /// Field initialisers run in the order they appear in the file. None of them reads another
        /// field, so the regions can be reordered or regrouped without changing any value.
        /// </summary>
        private static readonly string None = Properties.Resources.glx;
        private static readonly string MapBoxStreets = Properties.Resources.glo;
        private static readonly string MapBoxSatellite = Properties.Resources.gln;
        private static readonly string GsiMap = Properties.Resources.gkg;
        #endregion


        #region Coloring
        private static readonly string Height = Properties.Resources.gkh;
        private static readonly string Reflectivity = Properties.Resources.gnd;
        private static readonly string ScannerFile = Properties.Resources.goh;
        private static readonly string EchoNo = Properties.Resources.gjc;
        private static readonly string MirrorNo = Properties.Resources.glu;
        private static readonly string Timeline = Properties.Resources.gpd;
        private static readonly string Fov = Properties.Resources.gkc;
        private static readonly string Pdop = Properties.Resources.gmk;
        private static readonly string Color = Properties.Resources.gie;
        #endregion

        #region Times
        private static readonly string SameAsMainView = Properties.Resources.gnv;
        private static readonly string AllTimes = Properties.Resources.ghf;
        private static readonly string CheckedTimes = Properties.Resources.ghu;
        private static readonly string SelectedTime = Properties.Resources.gol;
        #endregion

        private static readonly string LeftTop = Properties.Resources.glj;
        private static readonly string LeftBottom = Properties.Resources.gli;
        private static readonly string RightTop = Properties.Resources.gno;
        private static readonly string RightBottom = Properties.Resources.gnn;

        private static readonly string Hide = Properties.Resources.gkj;
        private static readonly string Show = Properties.Resources.gom;
        private static readonly string On = Properties.Resources.gmc;
        private static readonly string Off = Properties.Resources.gmb;
        private static readonly string Classify = Properties.Resources.ghv;
        private static readonly string SingleColor = Properties.Resources.gon;

        #region Tab title
        private static readonly string General = Properties.Resources.gkf;
        private static readonly string Point = Properties.Resources.gms;
        private static readonly string Echo = Properties.Resources.gix;
        private static readonly string Mirror = Properties.Resources.glp;
        private static readonly string Route = Properties.Resources.gnt;
        private static readonly string Subview = Properties.Resources.gov;
        #endregion

        private static readonly string BackgroundMaps = Properties.Resources.gho;
        private static readonly string ScaleBarPosition = Properties.Resources.goa;
        private static readonly string ScaleBarSize = Properties.Resources.gob;
        private static readonly string ScaleBox = Properties.Resources.goc;
        private static readonly string ScaleBoxColor = Properties.Resources.god;
        private static readonly string LegendPosition = Properties.Resources.glk;
        private static readonly string LegendSize = Properties.Resources.gll;
        /// <summary>
        /// Size is a separate caption from ScaleBarSize, LegendSize and TextSize, each backed by
        /// its own resource entry, so the words can differ per screen.
        /// </summary>
        private static readonly string Size = Properties.Resources.goo;
        private static readonly string DisplayRanges = Properties.Resources.gir;
        private static readonly string HeightColorRamp = Properties.Resources.gki;
        /// <summary>
        /// The low and high ends of the height ramp come from separate entries from the
        /// reflectivity and PDOP minimum and maximum captions below. Changing the wording of one
        /// range does not change the others.
        /// </summary>
        private static readonly string ColorRampRangeLow = Properties.Resources.gig;
        private static readonly string ColorRampRangeHigh = Properties.Resources.gif;
        private static readonly string ReflectivityColorRamp = Properties.Resources.gne;
        private static readonly string ReflectivityRangeMin = Properties.Resources.gnh;
        private static readonly string ReflectivityRangeMax = Properties.Resources.gng;
        private static readonly string FovColorRamp = Properties.Resources.gkd;
        private static readonly string FovMax = Properties.Resources.gke;
        private static readonly string PdopColorRamp = Properties.Resources.gml;
        private static readonly string PdopRangeMin = Properties.Resources.gmn;
        private static readonly string PdopRangeMax = Properties.Resources.gmm;

        /// <summary>
        /// Each file caption is the shared prefix joined straight to the formatted number with no
        /// separator in between. Any space or punctuation between them must come from the prefix
        /// resource or from TextFormatter.FormatNumber. For example, File3 is the prefix text
        /// followed directly by FormatNumber(3). The number is formatted once at type
        /// initialisation, so later changes to formatting settings do not reach these captions.
        /// </summary>
        private static readonly string File1 = Properties.Resources.gjn + TextFormatter.FormatNumber(1);
        private static readonly string File2 = Properties.Resources.gjn + TextFormatter.FormatNumber(2);
        private static readonly string File3 = Properties.Resources.gjn + TextFormatter.FormatNumber(3);
        private static readonly string File4 = Properties.Resources.gjn + TextFormatter.FormatNumber(4);
        private static readonly string File5 = Properties.Resources.gjn + TextFormatter.FormatNumber(5);
        private static readonly string File6 = Properties.Resources.gjn + TextFormatter.FormatNumber(6);
        private static readonly string File7 = Properties.Resources.gjn + TextFormatter.FormatNumber(7);
        private static readonly string File8 = Properties.Resources.gjn + TextFormatter.FormatNumber(8);
        private static readonly string File9 = Properties.Resources.gjn + TextFormatter.FormatNumber(9);
        private static readonly string File10 = Properties.Resources.gjn + TextFormatter.FormatNumber(10);
        private static readonly string File11 = Properties.Resources.gjn + TextFormatter.FormatNumber(11);
        private static readonly string File12 = Properties.Resources.gjn + TextFormatter.FormatNumber(12);
        private static readonly string File13 = Properties.Resources.gjn + TextFormatter.FormatNumber(13);
        private static readonly string File14 = Properties.Resources.gjn + TextFormatter.FormatNumber(14);
        private static readonly string File15 = Properties.Resources.gjn + TextFormatter.FormatNumber(15);
        private static readonly string File16 = Properties.Resources.gjn + TextFormatter.FormatNumber(16);
        private static readonly string File17 = Properties.Resources.gjn + TextFormatter.FormatNumber(17);
        private static readonly string File18 = Properties.Resources.gjn + TextFormatter.FormatNumber(18);
        private static readonly string File19 = Properties.Resources.gjn + TextFormatter.FormatNumber(19);
        private static readonly string File20 = Properties.Resources.gjn + TextFormatter.FormatNumber(20);
        private static readonly string File21 = Properties.Resources.gjn + TextFormatter.FormatNumber(21);
        private static readonly string File22 = Properties.Resources.gjn + TextFormatter.FormatNumber(22);
        private static readonly string File23 = Properties.Resources.gjn + TextFormatter.FormatNumber(23);
        private static readonly string File24 = Properties.Resources.gjn + TextFormatter.FormatNumber(24);
        private static readonly string File25 = Properties.Resources.gjn + TextFormatter.FormatNumber(25);
        private static readonly string File26 = Properties.Resources.gjn + TextFormatter.FormatNumber(26);
        private static readonly string File27 = Properties.Resources.gjn + TextFormatter.FormatNumber(27);
        private static readonly string File28 = Properties.Resources.gjn + TextFormatter.FormatNumber(28);
        private static readonly string File29 = Properties.Resources.gjn + TextFormatter.FormatNumber(29);
        private static readonly string File30 = Properties.Resources.gjn + TextFormatter.FormatNumber(30);
        private static readonly string File31 = Properties.Resources.gjn + TextFormatter.FormatNumber(31);
        private static readonly string File32 = Properties.Resources.gjn + TextFormatter.FormatNumber(32);

        /// <summary>
        /// The echo and mirror numbers, unlike the file captions, each come from their own resource
        /// entry rather than a prefix plus a number. So 1 to 4 is a fixed range, and a fifth entry
        /// needs a new resource, not just a new line here.
        /// </summary>
        private static readonly string Echo1 = Properties.Resources.giy;
        private static readonly string Echo2 = Properties.Resources.giz;
        private static readonly string Echo3 = Properties.Resources.gja;
        private static readonly string Echo4 = Properties.Resources.gjb;
        private static readonly string Mirror1 = Properties.Resources.glq;
        private static readonly string Mirror2 = Properties.Resources.glr;
        private static readonly string Mirror3 = Properties.Resources.gls;
        private static readonly string Mirror4 = Properties.Resources.glt;
        private static readonly string TextSize = Properties.Resources.gpb;
        private static readonly string ColorType = Properties.Resources.gih;
        private static readonly string SelectedColor = Properties.Resources.gok;
        private static readonly string EditColor = Properties.Resources.gje;
        private static readonly string StartEnd = Properties.Resources.got;
        private static readonly string EditStartEnd = Properties.Resources.gjf;
        private static readonly string Cursor = Properties.Resources.gil;
        private static readonly string ScanLine = Properties.Resources.gof;
        private static readonly string ScanLineCursorColor = Properties.Resources.gog;
        /// <summary>
        /// These cross-section captions are kept apart from the general ColorType caption and the
        /// point Size caption, so the cross-section settings can be worded differently from the
        /// main view.
        /// </summary>
        private static readonly string ColorTypeCrossSection = Properties.Resources.gii;
        private static readonly string PointSizeCrossSection = Properties.Resources.gmt;
        private static readonly string SaveForEachData = Properties.Resources.gny;
    }
}
