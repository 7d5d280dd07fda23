using System;
using System.ComponentModel;
using System.Drawing;

using GLDrawFormats = MsfView.OpenGL.GLDrawFormats;

namespace MsfPointCloudViewer
{
    /// <summary>
    /// Dock content that displays the main figure.
    /// </summary>
    public partial class MainView : MsfDockUI.DockContent
    {
        /// <summary>
        /// Default OpenGL settings.
        /// </summary>
        private GLDrawFormats m_glDrawFormats = null;
        private IContainer components;
        private MsfView.GLView m_viewgraph;
        private C1.Win.C1SuperTooltip.C1SuperTooltip superTooltip;
        private System.Windows.Forms.Timer timer;
        /// <summary>
        /// Eye-dome shading layer.
        /// </summary>
        private EyeDomeEffect m_layer;

        /// <summary>
        /// Instance Variables of the GLViewLayerGraphics.
        /// </summary>
        private MsfView.ViewLayer.GLViewLayerGraphics m_layerGraphics;

        /// <summary>
        /// Instance Variables of the GLViewLayerGraphics.
        /// </summary>
        private MsfView.ViewLayer.GLViewLayerGraphics m_layerVertexGraphics;

        /// <summary>
        /// The OpenGL view.
        /// </summary>
        internal MsfView.GLView GLView
        {
            get { return m_viewgraph; }
        }

        /// <summary>
        /// Saves a capture of the view as PNG.
        /// </summary>
        /// <param name="filePath">File path.</param>
        internal void SaveCapture(string filePath)
        {
            using (Bitmap map = m_viewgraph.GetCapture())
            {
                map.Save(filePath, System.Drawing.Imaging.ImageFormat.Png);
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
                // Clearing the field keeps a second call from disposing the container twice.
                this.components = null;
            }
            if (disposing && (this.m_glDrawFormats != null))
            {
                this.m_glDrawFormats.Dispose(); this.m_glDrawFormats = null;
            }
            // Each owned object is released once and its field set to null.
            if (disposing && (this.m_renderer != null))
            {
                this.m_renderer.Dispose(); this.m_renderer = null;
            }

            // The base is disposed last, after the owned objects are released.
            base.Dispose(disposing);
        }

        /// <inheritdoc />
        protected override string GetPersistString()
        {
            // Docking layouts are saved and restored by this string, so changing it loses the
            // stored state of the panel.
            return "LasViewer.MainCanvasStatus";
        }

        /// <summary>
        /// Runs the command that matches the notification.
        /// </summary>
        /// <param name="sender">Caller.</param>
        /// <param name="e">Command occurrence information.</param>
        private void inform_CommandOccurrenceNotice(object sender, ContextEventArgs e)
        {
            switch (e.Occurrence)
            {
                case CloseAction.Execute:
                    this.CommandOccurrenceExecute();
                    break;
                // Capture and FrameImport both take the capture action.
                case CloseAction.Capture:
                case CloseAction.FrameImport:
                    this.CommandOccurrenceCapture();
                    break;
                case CloseAction.Buttom2:
                    break;
                // A height or width notification runs the same handler.
                case CloseAction.Height:
                case CloseAction.Width:
                    this.CommandOccurrenceheight();
                    break;
                default:
                    break;
            }
        }

        /// <summary>Handles resize messages.</summary>
        private void PanelCanvasMainResize(object sender, System.EventArgs e)
        {
            // Resize can arrive before the canvas exists, so the null check keeps early messages
            // from failing.
            if (m_canvas != null)
            {
                m_canvas.Resize();
            }
        }
    }

}
