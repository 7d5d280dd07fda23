using System.Drawing;
using System.Windows.Forms;

namespace MsfPointCloudViewer
{
    public partial class PanelProperties
    {
        public PanelProperties()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lists the points shown in the main view: count and bounding box, one row each, the
        /// name in the first column.
        /// </summary>
        internal void UpdateProperties(PointRenderer points)
        {
            string[][] rows =
            {
                new[] { "Points", points.Points.Count.ToString() },
                new[] { "Min", points.Min.X + ", " + points.Min.Y + ", " + points.Min.Z },
                new[] { "Max", points.Max.X + ", " + points.Max.Y + ", " + points.Max.Z },
            };
            layerFlagGrid.Rows.Count = rows.Length;
            for (int i = 0; i < rows.Length; i++)
            {
                layerFlagGrid[i, 0] = rows[i][0];
                layerFlagGrid[i, 1] = rows[i][1];
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.themeController = new C1.Win.C1Themes.C1ThemeController();
            this.layerFlagGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.commandHolder = new C1.Win.C1Command.C1CommandHolder();
            this.command = new C1.Win.C1Command.C1Command();
            ((System.ComponentModel.ISupportInitialize)(this.layerFlagGrid)).BeginInit();
            this.SuspendLayout();
            //
            // layerFlagGrid
            //
            this.layerFlagGrid.AllowEditing = false;
            this.layerFlagGrid.ColumnInfo = "2,0,";
            this.layerFlagGrid.Rows.Fixed = 0;
            this.layerFlagGrid.Dock = DockStyle.Fill;
            this.layerFlagGrid.ExtendLastCol = true;
            this.layerFlagGrid.Name = "layerFlagGrid";
            this.layerFlagGrid.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.LayerFlagGrid_CellRangeChanging);
            //
            // PanelProperties
            //
            this.ClientSize = new Size(260, 160);
            this.Controls.Add(this.layerFlagGrid);
            this.Name = "PanelProperties";
            this.Text = "Properties";
            ((System.ComponentModel.ISupportInitialize)(this.layerFlagGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
