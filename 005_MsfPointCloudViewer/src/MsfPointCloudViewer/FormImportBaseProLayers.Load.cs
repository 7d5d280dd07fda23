/*
 * Builds the import dialog's layer list from a folder's list file, grouping layers under tree
 * nodes by their first column when any line has one. It also draws check boxes on the layer rows,
 * and CheckedFiles gives the paths of the ticked rows. The constructor and the group helpers share
 * one LayerImportContext passed by ref, while m_layers holds the rows in order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace MsfPointCloudViewer
{
    public partial class FormImportBaseProLayers
    {
        /// <summary>
        /// Lists the layers of the folder: "LayerList.dat" holds one line per layer, "group TAB
        /// name TAB check" (check 1 ticks it by default), and the layer of line N (from 0) is the
        /// file "Layer{N}.las". A group with no existing layer file gets no row.
        /// </summary>
        /// <param name="directory">Folder of the layer files.</param>
        public FormImportBaseProLayers(string directory)
        {
            InitializeComponent();
            m_layers = new List<LayerEntry>();
            m_imageWhite = CreateCheckImage(false);
            m_imageCheck = CreateCheckImage(true);

            LayerImportContext tools = new LayerImportContext { Owner = this, directory = directory };
            string[] lines = File.ReadAllLines(Path.Combine(directory, LayerssFileName));
            // Grouping is on as soon as any line has a non-empty first column; otherwise group
            // columns are ignored and all layers come out flat.
            m_useHierarchy = lines.Any(line => line.Split('\t')[0].Length > 0);
            string group = null;
            int groupRows = 0;
            for (int i = 0; i < lines.Length; i++)
            {
                string[] cols = lines[i].Split('\t');
                // Short lines are skipped, but i still advances, so each layer number stays tied
                // to its line position.
                if (cols.Length < 2)
                    continue;
                // Only consecutive lines of one group share a node: a group name that returns
                // after another group gets a new node.
                if (m_useHierarchy && cols[0] != group)
                {
                    // A group whose layers all were missing is taken out again.
                    if (group != null && groupRows == 0)
                        UndoCreateAddInformationLayers(ref tools);
                    group = cols[0];
                    groupRows = 0;
                    AddInformationLayersHierarchy(group, ref tools);
                }
                // groupRows counts the rows AddInformationLayers actually added, so a group whose
                // files were all missing is noticed.
                int before = m_layers.Count;
                AddInformationLayers(LayerNumber + i, cols[1], cols.Length > 2 && cols[2].Trim() == "1", ref tools);
                groupRows += m_layers.Count - before;
            }
            // The last group is never followed by a change of name, so it is checked here.
            if (m_useHierarchy && group != null && groupRows == 0)
                UndoCreateAddInformationLayers(ref tools);
            if (m_useHierarchy)
                HierarchyLayers();
        }

        /// <summary>Files of the checked layers.</summary>
        internal IEnumerable<string> CheckedFiles
        {
            // This lazy query reads the check states when it is enumerated, not when the property
            // is read; rows flagged IsDefault are left out.
            get { return m_layers.Where(layer => !layer.IsDefault && layer.IsChecked).Select(layer => layer.Path); }
        }

        /// <summary>Draws the check box of a layer row before its name.</summary>
        private void LayerGridFlag_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // Rows flagged IsDefault and rows outside m_layers keep the grid's own drawing.
            if (e.Row < 0 || e.Row >= m_layers.Count || m_layers[e.Row].IsDefault)
                return;
            e.DrawCell(DrawCellFlags.Background | DrawCellFlags.Border | DrawCellFlags.Content);
            Image image = m_layers[e.Row].IsChecked ? m_imageCheck : m_imageWhite;
            int left = e.Bounds.Left + ColumnPositionButtomFace(e.Row, e.Style) - image.Width - 2;
            // The image is centred vertically: a 20-pixel row and the 13-pixel image give top + 3.
            e.Graphics.DrawImage(image, left, e.Bounds.Top + (e.Bounds.Height - image.Height) / 2);
            e.Handled = true;
        }

        private static Image CreateCheckImage(bool check)
        {
            Bitmap image = new Bitmap(13, 13);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(Color.White);
                // Border on pixels 0 to 12 fills the 13x13 bitmap edge to edge.
                g.DrawRectangle(Pens.Gray, 0, 0, 12, 12);
                if (check)
                    g.DrawLines(new Pen(Color.Black, 2), new[] { new PointF(3, 6), new PointF(5, 9), new PointF(10, 3) });
            }
            return image;
        }

        /// <summary>
        /// Two MouseDown handlers are added, and they run in that order, so a press reaches
        /// LayerGridFlag_BeforeMouseDown before LayerGridFlag_MouseDown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonOk = new C1.Win.C1Input.C1Button();
            this.buttonCancel = new C1.Win.C1Input.C1Button();
            this.layerGridFlag = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.themeController = new C1.Win.C1Themes.C1ThemeController();
            ((System.ComponentModel.ISupportInitialize)(this.layerGridFlag)).BeginInit();
            this.SuspendLayout();
            //
            // layerGridFlag
            //
            this.layerGridFlag.AllowEditing = false;
            this.layerGridFlag.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.layerGridFlag.ColumnInfo = "1,0,";
            this.layerGridFlag.Rows.Count = 0;
            this.layerGridFlag.Rows.Fixed = 0;
            this.layerGridFlag.DrawMode = DrawModeEnum.OwnerDraw;
            this.layerGridFlag.ExtendLastCol = true;
            this.layerGridFlag.Location = new Point(12, 12);
            this.layerGridFlag.Name = "layerGridFlag";
            this.layerGridFlag.Size = new Size(300, 280);
            this.layerGridFlag.TabIndex = 0;
            this.layerGridFlag.Tree.Column = 0;
            this.layerGridFlag.Tree.Indent = 16;
            // The grid stand-in has no BeforeMouseDown event: a press is passed on from MouseDown.
            this.layerGridFlag.MouseDown += (sender, e) => this.LayerGridFlag_BeforeMouseDown(sender, new BeforeMouseDownEventArgs(e.Button, e.X, e.Y));
            this.layerGridFlag.BeforeSelChange += new RangeEventHandler(this.LayerGridFlag_CellRangeChanging);
            this.layerGridFlag.OwnerDrawCell += new OwnerDrawCellEventHandler(this.LayerGridFlag_OwnerDrawCell);
            this.layerGridFlag.MouseDown += new MouseEventHandler(this.LayerGridFlag_MouseDown);
            //
            // buttonOk
            //
            this.buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Location = new Point(146, 302);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(80, 24);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "OK";
            //
            // buttonCancel
            //
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(232, 302);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(80, 24);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            //
            // FormImportBaseProLayers
            //
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(324, 336);
            this.Controls.Add(this.layerGridFlag);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.MinimizeBox = false;
            this.Name = "FormImportBaseProLayers";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import layers";
            ((System.ComponentModel.ISupportInitialize)(this.layerGridFlag)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
