namespace MsfPointCloudViewer
{
    partial class MainView
    {
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem menuImportPoints;
        private System.Windows.Forms.ToolStripMenuItem menuImportLayers;
        private System.Windows.Forms.ToolStripMenuItem menuMeasureTwoPoints;
        private System.Windows.Forms.ToolStripMenuItem menuCrossSection;
        private System.Windows.Forms.ToolStripMenuItem menuCapture;
        private System.Windows.Forms.ToolStripMenuItem menuOptions;
        private System.Windows.Forms.ToolStripMenuItem menuViewSettings;
        private System.Windows.Forms.ToolStripMenuItem menuProperties;
        private CommandStack commandStack;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_viewgraph = new MsfView.GLView();
            this.superTooltip = new C1.Win.C1SuperTooltip.C1SuperTooltip();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.m_layer = new EyeDomeEffect(this.components);
            this.commandStack = new CommandStack(this.components);
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuImportPoints = new System.Windows.Forms.ToolStripMenuItem();
            this.menuImportLayers = new System.Windows.Forms.ToolStripMenuItem();
            this.menuMeasureTwoPoints = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCrossSection = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCapture = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProperties = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_viewgraph)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            //
            // m_viewgraph
            //
            this.m_viewgraph.BackColor = System.Drawing.Color.White;
            this.m_viewgraph.ContextMenuStrip = this.contextMenu;
            this.m_viewgraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_viewgraph.Location = new System.Drawing.Point(0, 0);
            this.m_viewgraph.Name = "m_viewgraph";
            this.m_viewgraph.Size = new System.Drawing.Size(800, 600);
            this.m_viewgraph.TabIndex = 0;
            this.m_viewgraph.Resize += new System.EventHandler(this.PanelCanvasMainResize);
            //
            // m_layer
            //
            this.m_layer.Rendering += new System.EventHandler<MsfView.GLViewRenderingEventArgs>(this.Layer_Rendering);
            //
            // contextMenu
            //
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuImportPoints,
            this.menuImportLayers,
            this.menuMeasureTwoPoints,
            this.menuCrossSection,
            this.menuCapture,
            this.menuViewSettings,
            this.menuProperties,
            this.menuOptions});
            this.contextMenu.Name = "contextMenu";
            //
            // menuImportPoints
            //
            this.menuImportPoints.Name = "menuImportPoints";
            this.menuImportPoints.Text = "Import points...";
            this.menuImportPoints.Click += new System.EventHandler(this.menuImportPoints_Click);
            //
            // menuImportLayers
            //
            this.menuImportLayers.Name = "menuImportLayers";
            this.menuImportLayers.Text = "Import layers...";
            this.menuImportLayers.Click += new System.EventHandler(this.menuImportLayers_Click);
            //
            // menuMeasureTwoPoints
            //
            this.menuMeasureTwoPoints.Name = "menuMeasureTwoPoints";
            this.menuMeasureTwoPoints.Text = "Measure two points";
            this.menuMeasureTwoPoints.Click += new System.EventHandler(this.menuMeasureTwoPoints_Click);
            //
            // menuCrossSection
            //
            this.menuCrossSection.Name = "menuCrossSection";
            this.menuCrossSection.Text = "Cross section";
            this.menuCrossSection.Click += new System.EventHandler(this.menuCrossSection_Click);
            //
            // menuCapture
            //
            this.menuCapture.Name = "menuCapture";
            this.menuCapture.Text = "Capture...";
            this.menuCapture.Click += new System.EventHandler(this.menuCapture_Click);
            //
            // menuViewSettings
            //
            this.menuViewSettings.Name = "menuViewSettings";
            this.menuViewSettings.Text = "View settings";
            this.menuViewSettings.Click += new System.EventHandler(this.menuViewSettings_Click);
            //
            // menuProperties
            //
            this.menuProperties.Name = "menuProperties";
            this.menuProperties.Text = "Properties";
            this.menuProperties.Click += new System.EventHandler(this.menuProperties_Click);
            //
            // menuOptions
            //
            this.menuOptions.Name = "menuOptions";
            this.menuOptions.Text = "Options...";
            this.menuOptions.Click += new System.EventHandler(this.menuOptions_Click);
            //
            // MainView
            //
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.m_viewgraph);
            this.Name = "MainView";
            this.Text = "MsfPointCloudViewer";
            ((System.ComponentModel.ISupportInitialize)(this.m_viewgraph)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
