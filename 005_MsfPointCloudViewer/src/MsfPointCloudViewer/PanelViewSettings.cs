using PanelLayout = PropertyGrid;

namespace MsfPointCloudViewer
{
    /// <summary>
    /// Dock content that displays the view settings.
    /// </summary>
    public partial class PanelViewSettings : MsfDockUI.DockTheme.MDockContent
    {
        private readonly System.Drawing.Image m_imageTableCheck;
        private readonly System.Drawing.Image m_imageTableNormal;
        private System.ComponentModel.IContainer components;
        private C1.Win.C1Themes.C1ThemeController themeController;
        private PanelLayout m_panelLayout;
        private System.Windows.Forms.ToolTip toolTip;

        /// <summary>
        /// Returns the persist string of the panel.
        /// </summary>
        /// <returns>
        /// This method always returns the value "LasViewer.ViewSettingStatus".
        /// </returns>
        protected override string GetPersistString()
        {
            // Docking layouts are saved and restored by this string, so changing it loses the
            // stored state of the panel.
            return "LasViewer.ViewSettingStatus";
        }

        /// <summary>
        /// Handle the released event.
        /// </summary>
        /// <param name="e">Data about the event.</param>
        protected override void OnClosed(System.EventArgs e)
        {
            // The images belong to this panel and are released when it closes rather than in
            // Dispose.
            this.m_imageTableCheck?.Dispose();
            this.m_imageTableNormal?.Dispose();
            base.OnClosed(e);
        }
        /// <summary>
        /// Shows the colour scheme of the selected view settings.
        /// </summary>
        private void InitializeColorSchemes()
        {
            MsfPointCloudViewer.ViewSettingsUI.ViewSettingsFace vsf =
                this.m_panelLayout.SelectedObject as MsfPointCloudViewer.ViewSettingsUI.ViewSettingsFace;
            // Nothing is updated unless the selected object is a ViewSettingsFace.
            if (vsf != null)
            {
                var autoSizeRow = this.m_panelLayout.FindRow("AutoSize");
                autoSizeRow.Checked = vsf.AutoSize;

                this.m_panelLayout.FindRow("ColorTypeNormal").Checked = (vsf.ColorType == Overlay.Normal);
                bool stretch = (vsf.ColorType == Overlay.Stretch);
                this.m_panelLayout.FindRow("ColorTypeStretch").Checked = stretch;
                // The range row follows the stretch row, so both are checked only when the colour
                // type is Stretch.
                this.m_panelLayout.FindRow("ColorTypeStretchRange").Checked = stretch;
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
