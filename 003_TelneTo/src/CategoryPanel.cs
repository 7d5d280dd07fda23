/*
 * Header row for one category of a PropertyGrid. Each PropertyRowPanel built for the category
 * registers itself here through Add. A click flips the expanded state, pushes it to every
 * registered row, repaints the chevron and then tells the grid. Painting puts the grid's expand
 * indicator in a square as tall as the header, when the grid shows indicators, and writes the name
 * after it on one line, cut with an ellipsis.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TelneTo.UI;

/// <summary>
/// Header of a category of a <see cref="PropertyGrid"/>; a click folds or unfolds the rows under it.
/// </summary>
internal class CategoryPanel : Panel
{
    private readonly PropertyGrid grid;
    private readonly List<PropertyRowPanel> rows = new List<PropertyRowPanel>();
    /// <summary>
    /// Categories start unfolded, so new rows are shown until the first click.
    /// </summary>
    private bool isExpanded = true;

    internal CategoryPanel(PropertyGrid grid, SpacerRow spacer)
    {
        this.grid = grid;
        CategoryName = spacer.Label;
        Dock = DockStyle.Top;
        Height = spacer.CalcHeight();
        BackColor = Palette.Dark;
        ForeColor = Palette.Paper;
        SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
    }

    public string CategoryName { get; }

    public bool IsExpanded => isExpanded;

    internal void Add(PropertyRowPanel row) => rows.Add(row);

    /// <summary>
    /// Sets the state on every row but raises no grid event; only a click does that.
    /// </summary>
    public void Expand(bool expanded)
    {
        isExpanded = expanded;
        foreach (var row in rows)
        {
            row.IsExpanded = expanded;
        }

        Invalidate();
    }

    protected override void OnMouseClick(MouseEventArgs e)
    {
        base.OnMouseClick(e);
        Expand(!isExpanded);
        // Raised after the rows are folded or unfolded, so handlers see the new state.
        grid.RaiseCategoryExpandChanged(this);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        var left = grid.LeftPadding;
        if (grid.ShowExpandIndicators)
        {
            grid.DrawExpandIndicator(e.Graphics, new Rectangle(0, 0, Height, Height), isExpanded);
            // The text starts after the indicator square, for example at x = 24 for a 24-pixel
            // header, instead of at LeftPadding.
            left = Height;
        }

        TextRenderer.DrawText(e.Graphics, CategoryName, Font, new Rectangle(left, 0, Width - left, Height), ForeColor, TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
    }
}
