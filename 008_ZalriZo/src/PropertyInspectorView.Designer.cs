partial class PropertyInspectorView
{
    private System.ComponentModel.IContainer components = null;

    private InspectorPropertyGrid propertyGrid;

    private TitlePanel titlePanel;

    private void InitializeComponent()
    {
        this.propertyGrid = new InspectorPropertyGrid();
        this.titlePanel = new TitlePanel();
        this.SuspendLayout();
        // 
        // propertyGrid
        // 
        this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.propertyGrid.Name = "propertyGrid";
        this.propertyGrid.ToolbarVisible = false;
        this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.m_onInfoListValueChanged);
        // 
        // titlePanel
        // 
        this.titlePanel.Name = "titlePanel";
        // 
        // PropertyInspectorView
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.propertyGrid);
        this.Controls.Add(this.titlePanel);
        this.Name = "PropertyInspectorView";
        this.ResumeLayout(false);
    }
}
