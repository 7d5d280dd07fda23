/*
 * Gives the program its texts and toolbar pictures as static properties. Each string property
 * looks up a resource entry under its own name through ResourceManagerInstance, for
 * resourceCulture, every time it is read; nothing is cached in this class. Each picture property
 * builds a new 16-by-16 Bitmap on every read. The update check reads PelbedorTdotVer as the start
 * of its message and gjq as the text between the version parts. The properties are internal, so
 * only this assembly and ZalriZo.Tests, named by InternalsVisibleTo, can read them.
 */
using System.Drawing;

namespace ZalriZo.Properties {
    /// <summary>
    /// The resources the program reads. Texts come from Resources.resx; the pictures are not in the
    /// repository, so each is a blank placeholder of toolbar size.
    /// </summary>
    internal partial class Resources {
        /// <summary>
        /// The key passed to GetString is the property's name written out, and ResourceManager
        /// matches keys case-sensitively. Renaming the property leaves the key as it was. Changing
        /// the key, or the resx entry, without the other makes this getter return null.
        /// </summary>
        internal static string AdjustedReflectance {
            get {
                // ResourceManager.GetString tries the requested culture, then its parent cultures,
                // then the neutral resources. It returns null when none of them holds the key, and
                // throws MissingManifestResourceException only when no resource set can be found
                // at all.
                return ResourceManagerInstance.GetString("AdjustedReflectance", resourceCulture);
            }
        }

        /// <summary>
        /// Like every text here, this returns the stored string exactly. GetString does no
        /// formatting, so any placeholders in the text are left for the caller to fill.
        /// </summary>
        internal static string ColorRampType {
            get {
                return ResourceManagerInstance.GetString("ColorRampType", resourceCulture);
            }
        }

        internal static string FileLoadLargerSubsampling {
            get {
                return ResourceManagerInstance.GetString("FileLoadLargerSubsampling", resourceCulture);
            }
        }

        internal static string FileLoadMessage {
            get {
                // resourceCulture is passed on each call, so changing it switches all later reads
                // to that culture without rebuilding ResourceManagerInstance; texts read earlier
                // and kept by callers do not change.
                return ResourceManagerInstance.GetString("FileLoadMessage", resourceCulture);
            }
        }

        internal static string FileOpenFilter {
            get {
                return ResourceManagerInstance.GetString("FileOpenFilter", resourceCulture);
            }
        }

        internal static string InspectionSectionFormTextTail {
            get {
                return ResourceManagerInstance.GetString("InspectionSectionFormTextTail", resourceCulture);
            }
        }

        internal static string LoadingMessage {
            get {
                return ResourceManagerInstance.GetString("LoadingMessage", resourceCulture);
            }
        }

        /// <summary>
        /// The update check puts this text first, followed by Major, gjq, Minor, gjq and Build.
        /// With AssemblyVersion 1.0.0 the message is this text, then 1, gjq, 0, gjq, 0.
        /// </summary>
        internal static string PelbedorTdotVer {
            get {
                // If the entry is missing this returns null. C# string concatenation treats null
                // as empty, so the update check still shows the version numbers, just without this
                // text in front.
                return ResourceManagerInstance.GetString("PelbedorTdotVer", resourceCulture);
            }
        }

        internal static string ProjectLoadDirMessage {
            get {
                return ResourceManagerInstance.GetString("ProjectLoadDirMessage", resourceCulture);
            }
        }

        internal static string ReportCreated {
            get {
                return ResourceManagerInstance.GetString("ReportCreated", resourceCulture);
            }
        }

        internal static string ReportCreatingError {
            get {
                return ResourceManagerInstance.GetString("ReportCreatingError", resourceCulture);
            }
        }

        internal static string ReportFileFilter {
            get {
                return ResourceManagerInstance.GetString("ReportFileFilter", resourceCulture);
            }
        }

        internal static string SaveProjectDirMessage {
            get {
                return ResourceManagerInstance.GetString("SaveProjectDirMessage", resourceCulture);
            }
        }

        internal static string SaveProjectFileMessage {
            get {
                return ResourceManagerInstance.GetString("SaveProjectFileMessage", resourceCulture);
            }
        }

        internal static string SingleRampRangeWarning {
            get {
                return ResourceManagerInstance.GetString("SingleRampRangeWarning", resourceCulture);
            }
        }

        internal static string StretchedReflectance {
            get {
                return ResourceManagerInstance.GetString("StretchedReflectance", resourceCulture);
            }
        }

        /// <summary>
        /// Keys with capitals and underscores, like this one and TOOLTIP_EDITING_REQUIRED, must
        /// match the resx entry letter for letter. ResourceManager does not ignore case unless its
        /// IgnoreCase is set.
        /// </summary>
        internal static string TEXT_FILES_LOG_FILTER {
            get {
                return ResourceManagerInstance.GetString("TEXT_FILES_LOG_FILTER", resourceCulture);
            }
        }

        internal static string TOOLTIP_EDITING_REQUIRED {
            get {
                return ResourceManagerInstance.GetString("TOOLTIP_EDITING_REQUIRED", resourceCulture);
            }
        }

        internal static string TextFilePath {
            get {
                return ResourceManagerInstance.GetString("TextFilePath", resourceCulture);
            }
        }

        /// <summary>
        /// The three-letter properties from here down to gpi use the same lookup under their own
        /// names. Each key is only handed to GetString, so a renamed or deleted resx entry is
        /// noticed only when its property returns null at run time.
        /// </summary>
        internal static string gem {
            get {
                return ResourceManagerInstance.GetString("gem", resourceCulture);
            }
        }

        internal static string gfn {
            get {
                return ResourceManagerInstance.GetString("gfn", resourceCulture);
            }
        }

        internal static string gfu {
            get {
                return ResourceManagerInstance.GetString("gfu", resourceCulture);
            }
        }

        internal static string gfv {
            get {
                return ResourceManagerInstance.GetString("gfv", resourceCulture);
            }
        }

        internal static string gfw {
            get {
                return ResourceManagerInstance.GetString("gfw", resourceCulture);
            }
        }

        internal static string gfx {
            get {
                return ResourceManagerInstance.GetString("gfx", resourceCulture);
            }
        }

        internal static string gfy {
            get {
                return ResourceManagerInstance.GetString("gfy", resourceCulture);
            }
        }

        internal static string gga {
            get {
                return ResourceManagerInstance.GetString("gga", resourceCulture);
            }
        }

        internal static string ggb {
            get {
                return ResourceManagerInstance.GetString("ggb", resourceCulture);
            }
        }

        internal static string ghf {
            get {
                return ResourceManagerInstance.GetString("ghf", resourceCulture);
            }
        }

        internal static string ghh {
            get {
                return ResourceManagerInstance.GetString("ghh", resourceCulture);
            }
        }

        internal static string gho {
            get {
                return ResourceManagerInstance.GetString("gho", resourceCulture);
            }
        }

        internal static string ghq {
            get {
                return ResourceManagerInstance.GetString("ghq", resourceCulture);
            }
        }

        internal static string ghu {
            get {
                return ResourceManagerInstance.GetString("ghu", resourceCulture);
            }
        }

        internal static string ghv {
            get {
                return ResourceManagerInstance.GetString("ghv", resourceCulture);
            }
        }

        internal static string ghy {
            get {
                return ResourceManagerInstance.GetString("ghy", resourceCulture);
            }
        }

        internal static string gie {
            get {
                return ResourceManagerInstance.GetString("gie", resourceCulture);
            }
        }

        internal static string gif {
            get {
                return ResourceManagerInstance.GetString("gif", resourceCulture);
            }
        }

        internal static string gig {
            get {
                return ResourceManagerInstance.GetString("gig", resourceCulture);
            }
        }

        internal static string gih {
            get {
                return ResourceManagerInstance.GetString("gih", resourceCulture);
            }
        }

        internal static string gii {
            get {
                return ResourceManagerInstance.GetString("gii", resourceCulture);
            }
        }

        internal static string gik {
            get {
                return ResourceManagerInstance.GetString("gik", resourceCulture);
            }
        }

        internal static string gil {
            get {
                return ResourceManagerInstance.GetString("gil", resourceCulture);
            }
        }

        internal static string giq {
            get {
                return ResourceManagerInstance.GetString("giq", resourceCulture);
            }
        }

        internal static string gir {
            get {
                return ResourceManagerInstance.GetString("gir", resourceCulture);
            }
        }

        internal static string giu {
            get {
                return ResourceManagerInstance.GetString("giu", resourceCulture);
            }
        }

        internal static string giv {
            get {
                return ResourceManagerInstance.GetString("giv", resourceCulture);
            }
        }

        internal static string gix {
            get {
                return ResourceManagerInstance.GetString("gix", resourceCulture);
            }
        }

        internal static string giy {
            get {
                return ResourceManagerInstance.GetString("giy", resourceCulture);
            }
        }

        internal static string giz {
            get {
                return ResourceManagerInstance.GetString("giz", resourceCulture);
            }
        }

        internal static string gja {
            get {
                return ResourceManagerInstance.GetString("gja", resourceCulture);
            }
        }

        internal static string gjb {
            get {
                return ResourceManagerInstance.GetString("gjb", resourceCulture);
            }
        }

        internal static string gjc {
            get {
                return ResourceManagerInstance.GetString("gjc", resourceCulture);
            }
        }

        internal static string gje {
            get {
                return ResourceManagerInstance.GetString("gje", resourceCulture);
            }
        }

        internal static string gjf {
            get {
                return ResourceManagerInstance.GetString("gjf", resourceCulture);
            }
        }

        internal static string gjg {
            get {
                return ResourceManagerInstance.GetString("gjg", resourceCulture);
            }
        }

        internal static string gjk {
            get {
                return ResourceManagerInstance.GetString("gjk", resourceCulture);
            }
        }

        internal static string gjn {
            get {
                return ResourceManagerInstance.GetString("gjn", resourceCulture);
            }
        }

        internal static string gjo {
            get {
                return ResourceManagerInstance.GetString("gjo", resourceCulture);
            }
        }

        internal static string gjp {
            get {
                return ResourceManagerInstance.GetString("gjp", resourceCulture);
            }
        }

        /// <summary>
        /// The update check's message uses this text twice: between Major and Minor, and between
        /// Minor and Build.
        /// </summary>
        internal static string gjq {
            get {
                // A missing entry makes this null, which concatenation treats as empty. Version
                // 1.0.0 would then show as 100 after the prefix, with nothing between the numbers.
                return ResourceManagerInstance.GetString("gjq", resourceCulture);
            }
        }

        internal static string gjr {
            get {
                return ResourceManagerInstance.GetString("gjr", resourceCulture);
            }
        }

        internal static string gjs {
            get {
                return ResourceManagerInstance.GetString("gjs", resourceCulture);
            }
        }

        internal static string gjt {
            get {
                return ResourceManagerInstance.GetString("gjt", resourceCulture);
            }
        }

        internal static string gju {
            get {
                return ResourceManagerInstance.GetString("gju", resourceCulture);
            }
        }

        internal static string gjv {
            get {
                return ResourceManagerInstance.GetString("gjv", resourceCulture);
            }
        }

        internal static string gjw {
            get {
                return ResourceManagerInstance.GetString("gjw", resourceCulture);
            }
        }

        internal static string gjx {
            get {
                return ResourceManagerInstance.GetString("gjx", resourceCulture);
            }
        }

        internal static string gjy {
            get {
                return ResourceManagerInstance.GetString("gjy", resourceCulture);
            }
        }

        internal static string gka {
            get {
                return ResourceManagerInstance.GetString("gka", resourceCulture);
            }
        }

        internal static string gkc {
            get {
                return ResourceManagerInstance.GetString("gkc", resourceCulture);
            }
        }

        internal static string gkd {
            get {
                return ResourceManagerInstance.GetString("gkd", resourceCulture);
            }
        }

        internal static string gke {
            get {
                return ResourceManagerInstance.GetString("gke", resourceCulture);
            }
        }

        internal static string gkf {
            get {
                return ResourceManagerInstance.GetString("gkf", resourceCulture);
            }
        }

        internal static string gkg {
            get {
                return ResourceManagerInstance.GetString("gkg", resourceCulture);
            }
        }

        internal static string gkh {
            get {
                return ResourceManagerInstance.GetString("gkh", resourceCulture);
            }
        }

        internal static string gki {
            get {
                return ResourceManagerInstance.GetString("gki", resourceCulture);
            }
        }

        internal static string gkj {
            get {
                return ResourceManagerInstance.GetString("gkj", resourceCulture);
            }
        }

        internal static string gkl {
            get {
                return ResourceManagerInstance.GetString("gkl", resourceCulture);
            }
        }

        internal static string gkm {
            get {
                return ResourceManagerInstance.GetString("gkm", resourceCulture);
            }
        }

        internal static string gkn {
            get {
                return ResourceManagerInstance.GetString("gkn", resourceCulture);
            }
        }

        internal static string gko {
            get {
                return ResourceManagerInstance.GetString("gko", resourceCulture);
            }
        }

        internal static string gkp {
            get {
                return ResourceManagerInstance.GetString("gkp", resourceCulture);
            }
        }

        internal static string gkq {
            get {
                return ResourceManagerInstance.GetString("gkq", resourceCulture);
            }
        }

        internal static string gkr {
            get {
                return ResourceManagerInstance.GetString("gkr", resourceCulture);
            }
        }

        internal static string gkt {
            get {
                return ResourceManagerInstance.GetString("gkt", resourceCulture);
            }
        }

        internal static string gkx {
            get {
                return ResourceManagerInstance.GetString("gkx", resourceCulture);
            }
        }

        internal static string gky {
            get {
                return ResourceManagerInstance.GetString("gky", resourceCulture);
            }
        }

        internal static string gla {
            get {
                return ResourceManagerInstance.GetString("gla", resourceCulture);
            }
        }

        internal static string glb {
            get {
                return ResourceManagerInstance.GetString("glb", resourceCulture);
            }
        }

        internal static string glg {
            get {
                return ResourceManagerInstance.GetString("glg", resourceCulture);
            }
        }

        internal static string glh {
            get {
                return ResourceManagerInstance.GetString("glh", resourceCulture);
            }
        }

        internal static string gli {
            get {
                return ResourceManagerInstance.GetString("gli", resourceCulture);
            }
        }

        internal static string glj {
            get {
                return ResourceManagerInstance.GetString("glj", resourceCulture);
            }
        }

        internal static string glk {
            get {
                return ResourceManagerInstance.GetString("glk", resourceCulture);
            }
        }

        internal static string gll {
            get {
                return ResourceManagerInstance.GetString("gll", resourceCulture);
            }
        }

        internal static string glm {
            get {
                return ResourceManagerInstance.GetString("glm", resourceCulture);
            }
        }

        internal static string gln {
            get {
                return ResourceManagerInstance.GetString("gln", resourceCulture);
            }
        }

        internal static string glo {
            get {
                return ResourceManagerInstance.GetString("glo", resourceCulture);
            }
        }

        internal static string glp {
            get {
                return ResourceManagerInstance.GetString("glp", resourceCulture);
            }
        }

        internal static string glq {
            get {
                return ResourceManagerInstance.GetString("glq", resourceCulture);
            }
        }

        internal static string glr {
            get {
                return ResourceManagerInstance.GetString("glr", resourceCulture);
            }
        }

        internal static string gls {
            get {
                return ResourceManagerInstance.GetString("gls", resourceCulture);
            }
        }

        internal static string glt {
            get {
                return ResourceManagerInstance.GetString("glt", resourceCulture);
            }
        }

        internal static string glu {
            get {
                return ResourceManagerInstance.GetString("glu", resourceCulture);
            }
        }

        internal static string glv {
            get {
                return ResourceManagerInstance.GetString("glv", resourceCulture);
            }
        }

        internal static string glw {
            get {
                return ResourceManagerInstance.GetString("glw", resourceCulture);
            }
        }

        internal static string glx {
            get {
                return ResourceManagerInstance.GetString("glx", resourceCulture);
            }
        }

        internal static string glz {
            get {
                return ResourceManagerInstance.GetString("glz", resourceCulture);
            }
        }

        internal static string gma {
            get {
                return ResourceManagerInstance.GetString("gma", resourceCulture);
            }
        }

        internal static string gmb {
            get {
                return ResourceManagerInstance.GetString("gmb", resourceCulture);
            }
        }

        internal static string gmc {
            get {
                return ResourceManagerInstance.GetString("gmc", resourceCulture);
            }
        }

        internal static string gmh {
            get {
                return ResourceManagerInstance.GetString("gmh", resourceCulture);
            }
        }

        internal static string gmi {
            get {
                return ResourceManagerInstance.GetString("gmi", resourceCulture);
            }
        }

        internal static string gmj {
            get {
                return ResourceManagerInstance.GetString("gmj", resourceCulture);
            }
        }

        internal static string gmk {
            get {
                return ResourceManagerInstance.GetString("gmk", resourceCulture);
            }
        }

        internal static string gml {
            get {
                return ResourceManagerInstance.GetString("gml", resourceCulture);
            }
        }

        internal static string gmm {
            get {
                return ResourceManagerInstance.GetString("gmm", resourceCulture);
            }
        }

        internal static string gmn {
            get {
                return ResourceManagerInstance.GetString("gmn", resourceCulture);
            }
        }

        internal static string gmr {
            get {
                return ResourceManagerInstance.GetString("gmr", resourceCulture);
            }
        }

        internal static string gms {
            get {
                return ResourceManagerInstance.GetString("gms", resourceCulture);
            }
        }

        internal static string gmt {
            get {
                return ResourceManagerInstance.GetString("gmt", resourceCulture);
            }
        }

        internal static string gnd {
            get {
                return ResourceManagerInstance.GetString("gnd", resourceCulture);
            }
        }

        internal static string gne {
            get {
                return ResourceManagerInstance.GetString("gne", resourceCulture);
            }
        }

        internal static string gng {
            get {
                return ResourceManagerInstance.GetString("gng", resourceCulture);
            }
        }

        internal static string gnh {
            get {
                return ResourceManagerInstance.GetString("gnh", resourceCulture);
            }
        }

        internal static string gnn {
            get {
                return ResourceManagerInstance.GetString("gnn", resourceCulture);
            }
        }

        internal static string gno {
            get {
                return ResourceManagerInstance.GetString("gno", resourceCulture);
            }
        }

        internal static string gnt {
            get {
                return ResourceManagerInstance.GetString("gnt", resourceCulture);
            }
        }

        internal static string gnv {
            get {
                return ResourceManagerInstance.GetString("gnv", resourceCulture);
            }
        }

        internal static string gnx {
            get {
                return ResourceManagerInstance.GetString("gnx", resourceCulture);
            }
        }

        internal static string gny {
            get {
                return ResourceManagerInstance.GetString("gny", resourceCulture);
            }
        }

        internal static string goa {
            get {
                return ResourceManagerInstance.GetString("goa", resourceCulture);
            }
        }

        internal static string gob {
            get {
                return ResourceManagerInstance.GetString("gob", resourceCulture);
            }
        }

        internal static string goc {
            get {
                return ResourceManagerInstance.GetString("goc", resourceCulture);
            }
        }

        internal static string god {
            get {
                return ResourceManagerInstance.GetString("god", resourceCulture);
            }
        }

        internal static string goe {
            get {
                return ResourceManagerInstance.GetString("goe", resourceCulture);
            }
        }

        internal static string gof {
            get {
                return ResourceManagerInstance.GetString("gof", resourceCulture);
            }
        }

        internal static string gog {
            get {
                return ResourceManagerInstance.GetString("gog", resourceCulture);
            }
        }

        internal static string goh {
            get {
                return ResourceManagerInstance.GetString("goh", resourceCulture);
            }
        }

        internal static string goi {
            get {
                return ResourceManagerInstance.GetString("goi", resourceCulture);
            }
        }

        internal static string gok {
            get {
                return ResourceManagerInstance.GetString("gok", resourceCulture);
            }
        }

        internal static string gol {
            get {
                return ResourceManagerInstance.GetString("gol", resourceCulture);
            }
        }

        internal static string gom {
            get {
                return ResourceManagerInstance.GetString("gom", resourceCulture);
            }
        }

        internal static string gon {
            get {
                return ResourceManagerInstance.GetString("gon", resourceCulture);
            }
        }

        internal static string goo {
            get {
                return ResourceManagerInstance.GetString("goo", resourceCulture);
            }
        }

        internal static string gop {
            get {
                return ResourceManagerInstance.GetString("gop", resourceCulture);
            }
        }

        internal static string got {
            get {
                return ResourceManagerInstance.GetString("got", resourceCulture);
            }
        }

        internal static string gov {
            get {
                return ResourceManagerInstance.GetString("gov", resourceCulture);
            }
        }

        internal static string gow {
            get {
                return ResourceManagerInstance.GetString("gow", resourceCulture);
            }
        }

        internal static string goy {
            get {
                return ResourceManagerInstance.GetString("goy", resourceCulture);
            }
        }

        internal static string goz {
            get {
                return ResourceManagerInstance.GetString("goz", resourceCulture);
            }
        }

        internal static string gpa {
            get {
                return ResourceManagerInstance.GetString("gpa", resourceCulture);
            }
        }

        internal static string gpb {
            get {
                return ResourceManagerInstance.GetString("gpb", resourceCulture);
            }
        }

        internal static string gpd {
            get {
                return ResourceManagerInstance.GetString("gpd", resourceCulture);
            }
        }

        internal static string gpe {
            get {
                return ResourceManagerInstance.GetString("gpe", resourceCulture);
            }
        }

        internal static string gph {
            get {
                return ResourceManagerInstance.GetString("gph", resourceCulture);
            }
        }

        internal static string gpi {
            get {
                // This is the last text property; the properties after it return pictures instead
                // of looking up strings.
                return ResourceManagerInstance.GetString("gpi", resourceCulture);
            }
        }

        /// <summary>
        /// Each picture property returns a new Bitmap on every read, so two reads give two distinct
        /// objects. Bitmap holds an unmanaged GDI+ image and implements IDisposable, so the code
        /// that reads one is left holding that object.
        /// </summary>
        internal static Bitmap IMAGE_PLAY_BACKWARD {
            get {
                // new Bitmap(width, height) uses the 32-bit ARGB pixel format, so every picture
                // here has the same size and pixel format.
                return new Bitmap(16, 16);
            }
        }

        /// <summary>
        /// The X2 and X4 pictures are built exactly like the plain play pictures, at the same
        /// 16-by-16 size; nothing here scales them.
        /// </summary>
        internal static Bitmap IMAGE_PLAY_BACKWARD_X2 {
            get {
                return new Bitmap(16, 16);
            }
        }

        internal static Bitmap IMAGE_PLAY_BACKWARD_X4 {
            get {
                return new Bitmap(16, 16);
            }
        }

        internal static Bitmap IMAGE_PLAY_FORWARD {
            get {
                return new Bitmap(16, 16);
            }
        }

        internal static Bitmap IMAGE_PLAY_FORWARD_X2 {
            get {
                return new Bitmap(16, 16);
            }
        }

        internal static Bitmap IMAGE_PLAY_FORWARD_X4 {
            get {
                return new Bitmap(16, 16);
            }
        }

        /// <summary>
        /// Bitmap comparisons with == compare references. A test such as button.Image ==
        /// Resources.ghe is therefore false even right after the button was given this property,
        /// because the second read makes another object.
        /// </summary>
        internal static Bitmap ghe {
            get {
                return new Bitmap(16, 16);
            }
        }

        internal static Bitmap ghi {
            get {
                return new Bitmap(16, 16);
            }
        }

        internal static Bitmap ghj {
            get {
                return new Bitmap(16, 16);
            }
        }

        internal static Bitmap giw {
            get {
                return new Bitmap(16, 16);
            }
        }

        internal static Bitmap gjd {
            get {
                return new Bitmap(16, 16);
            }
        }

        internal static Bitmap gks {
            get {
                return new Bitmap(16, 16);
            }
        }

        internal static Bitmap gnb {
            get {
                return new Bitmap(16, 16);
            }
        }

        internal static Bitmap gni {
            get {
                return new Bitmap(16, 16);
            }
        }

        internal static Bitmap gnj {
            get {
                return new Bitmap(16, 16);
            }
        }

        internal static Bitmap goj {
            get {
                return new Bitmap(16, 16);
            }
        }

        internal static Bitmap goq {
            get {
                return new Bitmap(16, 16);
            }
        }

        /// <summary>
        /// Each read allocates, so code that reads a picture inside a loop or on every repaint
        /// makes a new bitmap each time. Reading it once and keeping the object avoids that.
        /// </summary>
        internal static Bitmap tableIcon {
            get {
                return new Bitmap(16, 16);
            }
        }

        /// <summary>
        /// Layout code that reads Size from any picture here gets 16 by 16, the size passed to the
        /// Bitmap constructor.
        /// </summary>
        internal static Bitmap viewIcon {
            get {
                return new Bitmap(16, 16);
            }
        }
    }
}
