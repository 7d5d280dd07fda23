// Stand-in for the control vendor's C1.Win.C1FlexGrid library: the enums, event data, styles,
// rows, columns and ranges of the grid, written on plain WinForms (see C1FlexGrid.cs).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
    public enum BorderStyleEnum
    {
        None,
        FixedSingle,
        Light3D,
    }
}

namespace C1.Win.C1FlexGrid
{
    public enum AllowDraggingEnum { None, Columns }
    public enum AllowResizingEnum { None, Columns }
    public enum AllowSortingEnum { None, SingleColumn }
    public enum ClipboardCopyModeEnum { DataOnly, DataAndRowHeaders }
    public enum DrawModeEnum { Normal, OwnerDraw }
    public enum FocusRectEnum { None, Solid }
    [Flags] public enum ScrollFlags { None = 0, DelayedScroll = 1 }
    /// <summary>
    /// The library's selection-mode enum has further modes, among them row ranges, columns, column
    /// ranges, list-box style and multiple ranges. This stub defines only these four.
    /// </summary>
    public enum SelectionModeEnum { Default, Cell, CellRange, Row }
    /// <summary>
    /// Only three alignments exist here. The library's enum also places text at the top or bottom
    /// of the cell and has general (type-dependent) alignments.
    /// </summary>
    public enum TextAlignEnum { LeftCenter, CenterCenter, RightCenter }
    public enum CheckEnum { None, Checked, Unchecked }
    /// <summary>
    /// The library's enum names many more built-in styles, such as Frozen, EmptyArea and the
    /// subtotal levels. Here only five are listed, and the enum indexer of CellStyleCollection maps
    /// anything else to Normal.
    /// </summary>
    public enum CellStyleEnum { Normal, Alternate, Fixed, Highlight, Focus }
    public enum BorderStyleEnum { None, Flat }

    [Flags]
    public enum DrawCellFlags
    {
        Background = 1,
        Border = 2,
        Content = 4,
        All = Background | Border | Content,
    }

    public delegate void RangeEventHandler(object sender, RangeEventArgs e);
    public delegate void RowColEventHandler(object sender, RowColEventArgs e);
    public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);
    public delegate void BeforeMouseDownEventHandler(object sender, BeforeMouseDownEventArgs e);

    public class RangeEventArgs : EventArgs
    {
        public RangeEventArgs(CellRange newRange)
        {
            NewRange = newRange;
        }

        /// <summary>The range about to be selected.</summary>
        public CellRange NewRange { get; }
        /// <summary>Set to keep the selection where it is.</summary>
        public bool Cancel { get; set; }
    }

    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col)
        {
            Row = row;
            Col = col;
        }

        public int Row { get; }
        public int Col { get; }
    }

    public class BeforeMouseDownEventArgs : EventArgs
    {
        public BeforeMouseDownEventArgs(MouseButtons button, int x, int y)
        {
            Button = button;
            X = x;
            Y = y;
        }

        public MouseButtons Button { get; }
        public int X { get; }
        public int Y { get; }
        /// <summary>Set to stop the grid's own handling of the mouse action.</summary>
        public bool Cancel { get; set; }
    }

    /// <summary>Data for drawing one cell; DrawCell draws the parts asked for and marks the cell drawn.</summary>
    public class OwnerDrawCellEventArgs : EventArgs
    {
        private readonly DataGridViewCellPaintingEventArgs paint;

        internal OwnerDrawCellEventArgs(DataGridViewCellPaintingEventArgs paint, int row, int col, CellStyle style)
        {
            this.paint = paint;
            Row = row;
            Col = col;
            Style = style;
        }

        public int Row { get; }
        public int Col { get; }
        public System.Drawing.Rectangle Bounds => paint.CellBounds;
        public System.Drawing.Graphics Graphics => paint.Graphics;
        public CellStyle Style { get; }
        /// <summary>Set when the handler has drawn the cell itself.</summary>
        public bool Handled { get; set; }

        public void DrawCell(DrawCellFlags flags)
        {
            DataGridViewPaintParts parts = DataGridViewPaintParts.None;
            if ((flags & DrawCellFlags.Background) != 0)
                parts |= DataGridViewPaintParts.Background | DataGridViewPaintParts.SelectionBackground;
            if ((flags & DrawCellFlags.Border) != 0)
                parts |= DataGridViewPaintParts.Border;
            if ((flags & DrawCellFlags.Content) != 0)
                parts |= DataGridViewPaintParts.ContentBackground | DataGridViewPaintParts.ContentForeground;
            paint.Paint(paint.ClipBounds, parts);
            Handled = true;
        }
    }

    public class HitTestInfo
    {
        internal HitTestInfo(int row, int column)
        {
            Row = row;
            Column = column;
        }

        /// <summary>The grid row under the point, -1 for none.</summary>
        public int Row { get; }
        public int Column { get; }
    }

    public class CellBorder
    {
        private readonly CellStyle owner;
        private BorderStyleEnum? style;

        internal CellBorder(CellStyle owner)
        {
            this.owner = owner;
        }

        /// <summary>None leaves the grid lines of the cell undrawn.</summary>
        public BorderStyleEnum Style
        {
            get => style ?? owner.Parent?.Border.Style ?? BorderStyleEnum.Flat;
            set { style = value; owner.Changed(); }
        }
    }

    /// <summary>Colours, font and margins of cells; unset values come from the parent style (Normal).</summary>
    public class CellStyle
    {
        private readonly C1FlexGrid grid;
        private System.Drawing.Color? backColor, foreColor;
        private System.Drawing.Font font;
        private System.Drawing.Printing.Margins margins;
        private readonly System.Drawing.Color defaultBack, defaultFore;

        internal CellStyle(C1FlexGrid grid, string name, CellStyle parent, System.Drawing.Color defaultBack, System.Drawing.Color defaultFore)
        {
            this.grid = grid;
            Name = name;
            Parent = parent;
            this.defaultBack = defaultBack;
            this.defaultFore = defaultFore;
            Border = new CellBorder(this);
        }

        internal string Name { get; }
        internal CellStyle Parent { get; }

        public System.Drawing.Color BackColor
        {
            get => backColor ?? Parent?.BackColor ?? defaultBack;
            set { backColor = value; Changed(); }
        }

        public System.Drawing.Color ForeColor
        {
            get => foreColor ?? Parent?.ForeColor ?? defaultFore;
            set { foreColor = value; Changed(); }
        }

        public System.Drawing.Font Font
        {
            get => font ?? Parent?.Font ?? grid.Font;
            set { font = value; Changed(); }
        }

        public System.Drawing.Printing.Margins Margins
        {
            get => margins ?? Parent?.Margins ?? new System.Drawing.Printing.Margins(2, 2, 1, 1);
            set { margins = value; Changed(); }
        }

        public CellBorder Border { get; }

        internal void Changed() => grid.StylesChanged();
    }

    /// <summary>The grid's built-in and named styles.</summary>
    public class CellStyleCollection
    {
        private readonly C1FlexGrid grid;
        private readonly Dictionary<string, CellStyle> named = new Dictionary<string, CellStyle>(StringComparer.OrdinalIgnoreCase);

        internal CellStyleCollection(C1FlexGrid grid)
        {
            this.grid = grid;
            Normal = Make("Normal", null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText);
            Alternate = Make("Alternate", Normal);
            Fixed = Make("Fixed", Normal, System.Drawing.SystemColors.Control, System.Drawing.SystemColors.ControlText);
            Fixed.BackColor = System.Drawing.SystemColors.Control;
            Fixed.ForeColor = System.Drawing.SystemColors.ControlText;
            Highlight = Make("Highlight", Normal);
            Highlight.BackColor = System.Drawing.SystemColors.Highlight;
            Highlight.ForeColor = System.Drawing.SystemColors.HighlightText;
            Focus = Make("Focus", Highlight);
            Frozen = Make("Frozen", Normal);
            FrozenAlternate = Make("FrozenAlternate", Frozen);
            EmptyArea = Make("EmptyArea", Normal);
            EmptyArea.BackColor = System.Drawing.SystemColors.AppWorkspace;
            SelectedRowHeader = Make("SelectedRowHeader", Fixed);
        }

        private CellStyle Make(string name, CellStyle parent, System.Drawing.Color back = default, System.Drawing.Color fore = default)
        {
            var s = new CellStyle(grid, name, parent, back, fore);
            named[name] = s;
            return s;
        }

        public CellStyle Normal { get; }
        public CellStyle Alternate { get; }
        public CellStyle Fixed { get; }
        public CellStyle Frozen { get; }
        public CellStyle FrozenAlternate { get; }
        public CellStyle Focus { get; }
        public CellStyle Highlight { get; }
        public CellStyle EmptyArea { get; }
        public CellStyle SelectedRowHeader { get; }

        /// <summary>The style named name, made (on Normal) when there is none yet.</summary>
        public CellStyle this[string name] => named.TryGetValue(name ?? string.Empty, out var s) ? s : Add(name);

        public CellStyle this[CellStyleEnum which]
        {
            get
            {
                switch (which)
                {
                    case CellStyleEnum.Alternate: return Alternate;
                    case CellStyleEnum.Fixed: return Fixed;
                    case CellStyleEnum.Highlight: return Highlight;
                    case CellStyleEnum.Focus: return Focus;
                    default: return Normal;
                }
            }
        }

        public CellStyle Add(string name)
        {
            name = name ?? string.Empty;
            if (named.TryGetValue(name, out var s))
                return s;
            return Make(name, Normal);
        }

        /// <summary>Reads styles written as Name{BackColor:…;ForeColor:…;Font:…;} one after another.</summary>
        internal void Parse(string info)
        {
            if (string.IsNullOrEmpty(info))
                return;
            foreach (string entry in info.Split(new[] { '}' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int open = entry.IndexOf('{');
                if (open <= 0)
                    continue;
                CellStyle style = this[entry.Substring(0, open).Trim()];
                foreach (string pair in entry.Substring(open + 1).Split(';'))
                {
                    int colon = pair.IndexOf(':');
                    if (colon <= 0)
                        continue;
                    string key = pair.Substring(0, colon).Trim(), value = pair.Substring(colon + 1).Trim();
                    try
                    {
                        // Only BackColor, ForeColor and Font are read. Other style elements that
                        // the library parses from the same text, such as TextAlign, Border or
                        // Margins, are skipped without effect, and a value that fails to convert
                        // is dropped quietly.
                        if (key == "BackColor")
                            style.BackColor = (System.Drawing.Color)new System.Drawing.ColorConverter().ConvertFromInvariantString(value);
                        else if (key == "ForeColor")
                            style.ForeColor = (System.Drawing.Color)new System.Drawing.ColorConverter().ConvertFromInvariantString(value);
                        else if (key == "Font")
                            style.Font = (System.Drawing.Font)new System.Drawing.FontConverter().ConvertFromInvariantString(value);
                    }
                    catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is NotSupportedException)
                    {
                    }
                }
            }
        }
    }

    /// <summary>A block of cells, in grid indices (fixed rows and columns counted).</summary>
    public class CellRange
    {
        private readonly C1FlexGrid grid;

        internal CellRange(C1FlexGrid grid, int r1, int c1, int r2, int c2)
        {
            this.grid = grid;
            TopRow = Math.Min(r1, r2);
            BottomRow = Math.Max(r1, r2);
            LeftCol = Math.Min(c1, c2);
            RightCol = Math.Max(c1, c2);
        }

        public int TopRow { get; }
        /// <summary>
        /// BottomRow is internal in this stub, so code outside this assembly cannot read it, while
        /// the library's CellRange exposes it publicly like TopRow.
        /// </summary>
        internal int BottomRow { get; }
        public int LeftCol { get; }
        public int RightCol { get; }

        public bool IsValid => TopRow >= 0 && LeftCol >= 0 && BottomRow < grid.Rows.Count && RightCol < grid.Cols.Count;
        public bool IsSingleCell => TopRow == BottomRow && LeftCol == RightCol;

        /// <summary>Gives every cell of the range the style.</summary>
        public CellStyle Style
        {
            // Only a setter exists here, so a range's style cannot be read back, unlike the
            // library's CellRange.Style, which has a getter too.
            set
            {
                for (int r = TopRow; r <= BottomRow; r++)
                    for (int c = LeftCol; c <= RightCol; c++)
                        grid.SetCellStyle(r, c, value);
            }
        }
    }

    /// <summary>Outline level of a tree row.</summary>
    public class Node
    {
        private readonly C1FlexGrid grid;
        private int level;

        internal Node(C1FlexGrid grid)
        {
            this.grid = grid;
        }

        public int Level { get => level; set { level = value; grid.Invalidate(); } }
    }

    /// <summary>What the grid keeps for a row beside its cells.</summary>
    internal class RowInfo
    {
        public CellStyle Style;
        public bool IsNode;
        public Node Node;
        public bool AllowDragging = true;
        public bool AllowEditing = true;
    }

    /// <summary>A row of the grid.</summary>
    public class Row
    {
        private readonly C1FlexGrid grid;
        private readonly int index;

        internal Row(C1FlexGrid grid, int index)
        {
            this.grid = grid;
            this.index = index;
        }

        private RowInfo Info => grid.InfoOf(index);

        public CellStyle Style { get => Info.Style; set { Info.Style = value; grid.Invalidate(); } }
        public bool IsNode { get => Info.IsNode; set { Info.IsNode = value; grid.Invalidate(); } }
        public Node Node => Info.Node ?? (Info.Node = new Node(grid));
        public bool AllowEditing { get => Info.AllowEditing; set => Info.AllowEditing = value; }
        public bool AllowDragging { get => Info.AllowDragging; set => Info.AllowDragging = value; }
    }

    /// <summary>A column of the grid.</summary>
    public class Column
    {
        private readonly C1FlexGrid grid;
        private readonly int index;

        internal Column(C1FlexGrid grid, int index)
        {
            this.grid = grid;
            this.index = index;
        }

        public string Caption { get => grid.CaptionOf(index); set => grid.SetCaption(index, value); }
        public int Width { get => grid.WidthOf(index); set => grid.SetWidth(index, value); }
        /// <summary>
        /// This property is write-only in the stub, whereas the library's Column.TextAlign can also
        /// be read.
        /// </summary>
        public TextAlignEnum TextAlign { set => grid.SetTextAlign(index, value); }
    }

    public class RowCollection
    {
        private readonly C1FlexGrid grid;

        internal RowCollection(C1FlexGrid grid)
        {
            this.grid = grid;
        }

        /// <summary>Rows, fixed ones included.</summary>
        public int Count { get => grid.RowCount + Fixed; set => grid.SetRowCount(value); }

        /// <summary>Fixed (header) rows at the top: 0 or 1.</summary>
        public int Fixed { get => grid.FixedRows; set => grid.FixedRows = value; }

        /// <summary>The height of a row.</summary>
        public int DefaultSize { get => grid.RowTemplate.Height; set => grid.SetDefaultRowHeight(value); }

        public Row this[int index] => new Row(grid, index);

        public Row Add()
        {
            grid.AddRows(1);
            return this[Count - 1];
        }

        public void Remove(int index) => grid.RemoveItem(index);
    }

    public class ColumnCollection
    {
        private readonly C1FlexGrid grid;

        internal ColumnCollection(C1FlexGrid grid)
        {
            this.grid = grid;
        }

        /// <summary>Columns, fixed ones included.</summary>
        public int Count => grid.ColumnCount + grid.FixedCols;

        public Column this[int index] => new Column(grid, index);
    }

    public class GridTree
    {
        private readonly C1FlexGrid grid;
        private int column = -1, indent = 16;

        internal GridTree(C1FlexGrid grid)
        {
            this.grid = grid;
        }

        /// <summary>The column whose text is indented by the row's node level.</summary>
        public int Column { get => column; set { column = value; grid.Invalidate(); } }
        public int Indent { get => indent; set { indent = value; grid.Invalidate(); } }
    }
}
