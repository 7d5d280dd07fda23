using System;
using System.Drawing;
using System.Windows.Forms;
using Msf.Geometry;
using MsfPointCloudViewer.Commands;

namespace MsfPointCloudViewer
{
    public partial class MainView
    {
        /// <summary>Points shown in the view.</summary>
        private PointRenderer m_renderer;

        /// <summary>Keeps the camera fitted to the points.</summary>
        private ViewCanvas m_canvas;

        /// <summary>Properties panel, while it is open.</summary>
        private PanelProperties m_properties;

        public MainView()
        {
            InitializeComponent();
            m_renderer = new PointRenderer();
            m_layer.Camera = new MsfView.Camera(m_viewgraph);
            m_canvas = new ViewCanvas(m_layer.Camera, m_renderer);
            m_viewgraph.AddLayer(m_layer);
            AppHub.ContextChanged += this.inform_CommandOccurrenceNotice;
        }

        /// <summary>The points shown in the view.</summary>
        internal PointRenderer Points
        {
            get { return m_renderer; }
        }

        /// <summary>Camera of the view.</summary>
        internal MsfView.Camera Camera
        {
            get { return m_layer.Camera; }
        }

        /// <summary>
        /// Shows the given points, fits the camera to them and redraws.
        /// </summary>
        internal void SetPoints(Point3[] points, Color[] colors)
        {
            m_renderer.SetPoints(points, colors);
            m_canvas.Resize();
            m_viewgraph.Draw();
            if (m_properties != null && !m_properties.IsDisposed)
                m_properties.UpdateProperties(m_renderer);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            AppHub.ContextChanged -= this.inform_CommandOccurrenceNotice;
            commandStack.ClearCommands();
            base.OnFormClosed(e);
        }

        /// <summary>Redraws the view.</summary>
        private void CommandOccurrenceExecute()
        {
            m_viewgraph.Draw();
        }

        /// <summary>Asks for a file name and saves a PNG capture of the view there.</summary>
        private void CommandOccurrenceCapture()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "PNG (*.png)|*.png";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    SaveCapture(dialog.FileName);
                }
            }
        }

        /// <summary>The view size changed: refits the camera and redraws.</summary>
        private void CommandOccurrenceheight()
        {
            m_canvas.Resize();
            m_viewgraph.Draw();
        }

        /// <summary>Draws the points into the eye-dome layer.</summary>
        private void Layer_Rendering(object sender, MsfView.GLViewRenderingEventArgs e)
        {
            m_renderer.Draw(e, AppHub.Services.ViewSettings.PointSize);
        }

        private void menuImportPoints_Click(object sender, EventArgs e)
        {
            commandStack.ReplaceCommand(new CmdImportPoints());
        }

        private void menuImportLayers_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folder = new FolderBrowserDialog())
            {
                if (folder.ShowDialog(this) != DialogResult.OK)
                    return;
                using (FormImportBaseProLayers dialog = new FormImportBaseProLayers(folder.SelectedPath))
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        CmdImportPoints.ImportFiles(dialog.CheckedFiles);
                }
            }
        }

        private void menuMeasureTwoPoints_Click(object sender, EventArgs e)
        {
            commandStack.ReplaceCommand(new CmdMeasureTwoPoints());
        }

        private void menuCrossSection_Click(object sender, EventArgs e)
        {
            commandStack.ReplaceCommand(new CmdShowCrossSection());
        }

        /// <summary>Shows the view settings panel; a changed setting redraws the view.</summary>
        private void menuViewSettings_Click(object sender, EventArgs e)
        {
            PanelViewSettings panel = new PanelViewSettings();
            panel.SettingChanged += (s, a) => m_viewgraph.Draw();
            panel.Show(this);
        }

        /// <summary>Shows the properties panel with the points of the view.</summary>
        private void menuProperties_Click(object sender, EventArgs e)
        {
            m_properties = new PanelProperties();
            m_properties.UpdateProperties(m_renderer);
            m_properties.Show(this);
        }

        private void menuCapture_Click(object sender, EventArgs e)
        {
            AppHub.Raise(this, CloseAction.Capture);
        }

        /// <summary>
        /// The options choose what the eye-dome layer shows: 0 shaded colours, 1 depth, 2 the
        /// shading alone.
        /// </summary>
        private void menuOptions_Click(object sender, EventArgs e)
        {
            using (OptionsForm dialog = new OptionsForm())
            {
                dialog.SelectedIndex = m_layer.ShowDepth ? 1 : m_layer.ShowOcclusion ? 2 : 0;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    m_layer.ShowDepth = dialog.SelectedIndex == 1;
                    m_layer.ShowOcclusion = dialog.SelectedIndex == 2;
                    m_viewgraph.Draw();
                }
            }
        }
    }
}
