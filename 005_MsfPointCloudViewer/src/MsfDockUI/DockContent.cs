namespace MsfDockUI
{
    /// <summary>
    /// Docking window base of the viewer; the docking work (DockPanel, persist strings) is done by
    /// DockPanelSuite's DockContent.
    /// </summary>
    public class DockContent : WeifenLuo.WinFormsUI.Docking.DockContent
    {
    }

    namespace DockTheme
    {
        /// <summary>
        /// Themed docking window of the viewer's panels.
        /// </summary>
        public class MDockContent : DockContent
        {
        }
    }
}
