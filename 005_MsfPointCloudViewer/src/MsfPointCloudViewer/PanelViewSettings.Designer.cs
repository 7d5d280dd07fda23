using System;
using System.Drawing;
using System.Windows.Forms;
using MsfPointCloudViewer.ViewSettingsUI;

using PanelLayout = PropertyGrid;

namespace MsfPointCloudViewer
{
    public partial class PanelViewSettings
    {
        /// <summary>Raised when a row changed a view setting.</summary>
        internal event EventHandler<PropertyControlEventArgs> SettingChanged;

        public PanelViewSettings()
        {
            InitializeComponent();
            m_imageTableCheck = new Bitmap(16, 16);
            m_imageTableNormal = new Bitmap(16, 16);
            this.m_panelLayout.SelectedObject = new ViewSettingsFace();
            InitializeColorSchemes();
        }

        /// <summary>
        /// A row changed a setting: the colour scheme rows are brought in line and the listeners
        /// are told.
        /// </summary>
        internal void RaiseSettingChanged(PanelLayout layout, PropertyControlEventArgs change)
        {
            layout.UpdateAllItems();
            InitializeColorSchemes();
            SettingChanged?.Invoke(this, change);
        }

        /// <summary>Makes the panel's own rows: the colour button and the range edits.</summary>
        private void PanelLayout_EditorRequested(object sender, PropertyAttributeEventArgs e)
        {
            if (e.Property.PropertyType == typeof(Color))
                e.Owner = new ButtonRow(this);
            else if (e.Property.Name == "ColorTypeStretchRange")
                e.Owner = new RowRangeEditAndButton(this);
        }

        /// <summary>A grid row changed a setting.</summary>
        private void PanelLayout_ControlUpdating(object sender, PropertyControlEventArgs e)
        {
            RaiseSettingChanged(this.m_panelLayout, e);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.themeController = new C1.Win.C1Themes.C1ThemeController();
            this.toolTip = new ToolTip(this.components);
            this.m_panelLayout = new PanelLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_panelLayout)).BeginInit();
            this.SuspendLayout();
            //
            // m_panelLayout
            //
            this.m_panelLayout.Dock = DockStyle.Fill;
            this.m_panelLayout.Name = "m_panelLayout";
            this.m_panelLayout.Size = new Size(260, 320);
            this.m_panelLayout.EditorRequested += new EventHandler<PropertyAttributeEventArgs>(this.PanelLayout_EditorRequested);
            this.m_panelLayout.ControlUpdating += new EventHandler<PropertyControlEventArgs>(this.PanelLayout_ControlUpdating);
            //
            // PanelViewSettings
            //
            this.ClientSize = new Size(260, 320);
            this.Controls.Add(this.m_panelLayout);
            this.Name = "PanelViewSettings";
            this.Text = "View settings";
            ((System.ComponentModel.ISupportInitialize)(this.m_panelLayout)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
