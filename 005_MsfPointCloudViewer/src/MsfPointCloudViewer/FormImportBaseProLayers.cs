using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace MsfPointCloudViewer
{
    /// <summary>
    /// Base Professional Layers Import dialog.
    /// </summary>
    public partial class FormImportBaseProLayers : Form
    {
        /// <summary>Layer list file.</summary>
        private const string LayerssFileName = "LayerList.dat";
        /// <summary>the starting layer number.</summary>
        private const int LayerNumber = 0;

        /// <summary>
        /// A variable to hold a value of the color of the checkbox.
        /// </summary>
        private readonly Image m_imageWhite;
        /// <summary>
        /// A variable to hold a value of the color of the checkbox.
        /// </summary>
        private readonly Image m_imageCheck;
        /// <summary>
        /// Entries of the grid rows.
        /// </summary>
        private readonly List<LayerEntry> m_layers;
        /// <summary>
        /// Whether the layers are shown as a hierarchy.
        /// </summary>
        private bool m_useHierarchy;
        private System.ComponentModel.IContainer components;
        private C1.Win.C1Input.C1Button buttonOk;
        private C1.Win.C1Input.C1Button buttonCancel;
        private C1.Win.C1FlexGrid.C1FlexGrid layerGridFlag;
        private C1.Win.C1Themes.C1ThemeController themeController;

        /// <summary>
        /// Context shared while adding the layers.
        /// </summary>
        private struct LayerImportContext
        {
            /// <summary>
            /// Dialog Reference.
            /// </summary>
            public FormImportBaseProLayers Owner;
            /// <summary>
            /// Directory of the layer files.
            /// </summary>
            public string directory;
        }
        /// <summary>
        /// Entry of a grid row.
        /// </summary>
        private class LayerEntry
        {
            /// <summary>
            /// Whether the entry is a group row.
            /// </summary>
            private readonly bool m_isParent;
            /// <summary>
            /// Whether the entry is checked.
            /// </summary>
            private bool m_isChecked;
            /// <summary>
            /// Displayed name.
            /// </summary>
            private readonly string m_oFileName;
            /// <summary>
            /// Path of the layer file.
            /// </summary>
            private readonly string m_text;
            /// <summary>
            /// Creates a group entry.
            /// </summary>
            /// <param name="text">Displayed name.</param>
            internal LayerEntry(string text)
            {
                m_isParent = true;
                m_oFileName = text;
            }
            /// <summary>
            /// Creates a layer entry.
            /// </summary>
            /// <param name="isChecked">Checkbox checked.</param>
            /// <param name="text">Displayed name.</param>
            /// <param name="filename">Layer data file name.</param>
            internal LayerEntry(bool isChecked, string text, string filename)
            {
                m_isChecked = isChecked;
                m_oFileName = text;
                m_text = filename;
            }
            /// <summary>
            /// Whether the entry is a group row.
            /// </summary>
            internal bool IsDefault
            {
                get { return m_isParent; }
            }
            /// <summary>
            /// Whether the entry is checked.
            /// </summary>
            internal bool IsChecked
            {
                get { return m_isChecked; }
                set { m_isChecked = value; }
            }
            /// <summary>
            /// Displayed name.
            /// </summary>
            internal string Name
            {
                get { return m_oFileName; }
            }
            /// <summary>
            /// Full path of the file.
            /// </summary>
            internal string Path
            {
                get { return m_text; }
            }
        }

        /// <summary>
        /// Handle the image resources at releasing.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // The images are released after the base close, so no drawing during close can use
            // disposed images.
            m_imageWhite.Dispose();
            m_imageCheck.Dispose();
        }
        /// <summary>
        /// Focuses the grid.
        /// </summary>
        private void LayerGridFlag_MouseDown(object sender, MouseEventArgs e)
        {
            layerGridFlag.Focus();
        }
        /// <summary>
        /// Toggles the check of the clicked row.
        /// </summary>
        private void LayerGridFlag_BeforeMouseDown(object sender, C1.Win.C1FlexGrid.BeforeMouseDownEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                C1.Win.C1FlexGrid.HitTestInfo hti = layerGridFlag.HitTest(e.X, e.Y);
                // Clicks above the first row, such as on a header or empty area, give a negative
                // row and are ignored.
                if (hti.Row < 0)
                    return;

                // The grid row index is used directly into m_layers, so the list and the grid rows
                // must be added and removed in the same order.
                m_layers[hti.Row].IsChecked = !m_layers[hti.Row].IsChecked;
                layerGridFlag.Invalidate();
            }
        }
        /// <summary>
        /// Prevents the selection of a single cell of a group row.
        /// </summary>
        private void LayerGridFlag_CellRangeChanging(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            if (m_useHierarchy)
            {
                CellRange selectedRange = e.NewRange;
                // Only a single cell on a group row is refused; ranges covering several cells are
                // still allowed.
                if (selectedRange.IsValid &&
                    selectedRange.IsSingleCell &&
                    m_layers[selectedRange.TopRow].IsDefault)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }
        /// <summary>
        /// Sets the row styles of the group rows and the layer rows.
        /// </summary>
        private void HierarchyLayers()
        {
            // Clearing the current row first keeps a leftover selection from being drawn over the
            // new styles.
            this.layerGridFlag.Row = -1;
            // The loop follows the grid row count and indexes m_layers with it, so both must have
            // the same length.
            for (int i = 0; i < this.layerGridFlag.Rows.Count; ++i)
            {
                if (this.m_layers[i].IsDefault)
                {
                    layerGridFlag.Rows[i].Style = layerGridFlag.Styles.Alternate;
                }
                else
                {
                    layerGridFlag.Rows[i].Style = layerGridFlag.Styles.Normal;
                }
            }
        }
        /// <summary>
        /// Calculating the left margin of cells in the tree control.
        /// </summary>
        /// <returns>The left position.</returns>
        private int ColumnPositionButtomFace(int row, CellStyle styleItem)
        {
            // Each tree level adds one indent; at level 1 with indent 16 and a margin of 2 the
            // result is 2 + 2 * 16 = 34.
            return styleItem.Margins.Left + (layerGridFlag.Rows[row].Node.Level + 1) * layerGridFlag.Tree.Indent;
        }

        /// <summary>
        /// Create and add a group row.
        /// </summary>
        /// <param name="layerName">A string layer name.</param>
        private void AddInformationLayersHierarchy(string layerName, ref LayerImportContext tools)
        {

            // The entry is added before the row so that list and grid indexes stay aligned.
            m_layers.Add(new LayerEntry(layerName));

            int rowIndex = this.layerGridFlag.Rows.Count;
            layerGridFlag.Rows.Add();
            Row row = this.layerGridFlag.Rows[rowIndex];
            row.IsNode = true;
            row.Node.Level = 0;
            row.AllowEditing = false;
            row.AllowDragging = false;
            this.layerGridFlag[rowIndex, 0] = layerName;
        }

        /// <summary>
        /// Create and add a layer row when its file exists.
        /// </summary>
        /// <param name="LayersIndex">Layer index.</param>
        /// <param name="LayersLeafName">The layer name of the leaf node.</param>
        /// <param name="bCheck">Whether the default is checked.</param>
        private void AddInformationLayers(int LayersIndex, string LayersLeafName, bool bCheck,
            ref LayerImportContext tools)
        {
            // The file name comes from the index, for example index 3 gives "Layer3.las" in the
            // given directory.
            string filePath = System.IO.Path.Combine(tools.directory, string.Format("Layer{0}", LayersIndex) +
                                                                            ".las");
            // A missing file adds neither an entry nor a row, so the indexes of the two stay
            // aligned.
            if (System.IO.File.Exists(filePath))
            {

                m_layers.Add(new LayerEntry(bCheck, LayersLeafName, filePath));
                int rowIndex = this.layerGridFlag.Rows.Count;
                layerGridFlag.Rows.Add();
                Row row = this.layerGridFlag.Rows[rowIndex];
                row.IsNode = true;
                row.Node.Level = 1;
                row.AllowEditing = false;
                row.AllowDragging = false;
                this.layerGridFlag[rowIndex, 0] = LayersLeafName;
            }
        }
        /// <summary>
        /// Removes the last added row.
        /// </summary>
        private void UndoCreateAddInformationLayers(ref LayerImportContext tools)
        {
            // Removes the last entry and the last row together; with nothing added, the list
            // removal throws.
            m_layers.RemoveAt(m_layers.Count - 1);
            layerGridFlag.Rows.Remove(layerGridFlag.Rows.Count - 1);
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
