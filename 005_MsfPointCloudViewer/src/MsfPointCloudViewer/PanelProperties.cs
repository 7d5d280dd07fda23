namespace MsfPointCloudViewer
{
    /// <summary>
    /// Dock content that displays the properties.
    /// </summary>
    public partial class PanelProperties : MsfDockUI.DockTheme.MDockContent
    {
        private System.ComponentModel.IContainer components;
        private C1.Win.C1Themes.C1ThemeController themeController;
        private C1.Win.C1FlexGrid.C1FlexGrid layerFlagGrid;
        private C1.Win.C1Command.C1Command command;
        private C1.Win.C1Command.C1CommandHolder commandHolder;

        /// <summary>
        /// Returns the persist string of the panel.
        /// </summary>
        /// <returns>
        /// This method always returns the value "LasViewer.MainViewStatus".
        /// </returns>
        protected override string GetPersistString()
        {
            // Docking layouts are saved and restored by this string, so changing it loses the
            // stored state of the panel.
            return "LasViewer.MainViewStatus";
        }

        /// <summary>
        /// Cancels the selection of the first column.
        /// </summary>
        private void LayerFlagGrid_CellRangeChanging(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            C1.Win.C1FlexGrid.CellRange selectedRange = e.NewRange;
            // Any range that starts in the first column is refused, which keeps the selection off
            // that column.
            if (selectedRange.LeftCol == 0)
            {
                e.Cancel = true;
                return;
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
