using System.Windows.Forms;
using TelneTo.UI;

/// <summary>
/// Panel of one <see cref="PropertyGrid"/> row: holds the labels and controls of an editor and is
/// hidden while its category is folded.
/// </summary>
internal class PropertyRowPanel : CollapsiblePanel
{
    private readonly PropertyGrid grid;
    private readonly EditorItem item;
    private readonly CategoryPanel category;

    internal PropertyRowPanel(PropertyGrid grid, EditorItem item, CategoryPanel category)
    {
        this.grid = grid;
        this.item = item;
        this.category = category;
        category?.Add(this);
        Dock = DockStyle.Top;
        // The row starts as wide as the grid, so controls anchored to its right edge stay inside.
        Width = grid.ClientSize.Width;
        SetStyle(ControlStyles.ResizeRedraw, true);
    }

    /// <summary>
    /// Takes the editor's height (plus the separator line under the row when indicators are shown)
    /// and shows the row unless its category is folded.
    /// </summary>
    public void ExpandItemIfPossible()
    {
        Height = item.CalcHeight() + (grid.ShowExpandIndicators ? 1 : 0);
        IsExpanded = category == null || category.IsExpanded;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        if (grid.ShowExpandIndicators)
        {
            e.Graphics.DrawLine(grid.LinePen, 0, Height - 1, Width, Height - 1);
        }
    }
}
