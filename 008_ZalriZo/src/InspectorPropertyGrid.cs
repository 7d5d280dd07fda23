using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// The property grid of the view-settings panel: the WinForms grid with its label column width,
/// its root item and its focused-selection colour open to the panel.
/// </summary>
internal class InspectorPropertyGrid : System.Windows.Forms.PropertyGrid
{
    private int labelColumnWidth;

    /// <summary>
    /// The width of the name column; the grid's own view holds the splitter.
    /// </summary>
    internal int LabelColumnWidth
    {
        get { return labelColumnWidth; }
        set
        {
            labelColumnWidth = value;
            foreach (Control view in Controls)
            {
                MethodInfo move = view.GetType().GetMethod("MoveSplitterTo", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (move != null)
                {
                    move.Invoke(view, new object[] { value });
                    continue;
                }
                // Mono's view keeps the splitter as a share of its width.
                PropertyInfo percent = view.GetType().GetProperty("SplitterPercent", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (percent != null && percent.CanWrite && view.Width > 0)
                {
                    percent.SetValue(view, Math.Min(1.0, (double)value / view.Width), null);
                }
            }
        }
    }

    /// <summary>
    /// The top item of the shown object: the categories are its items.
    /// </summary>
    internal GridItem RootGridItem
    {
        get
        {
            GridItem item = SelectedGridItem;
            while (item != null && item.Parent != null)
            {
                item = item.Parent;
            }
            return item;
        }
    }

    /// <summary>
    /// The back colour of the selected item while the grid has the focus, where the runtime's grid
    /// has that setting.
    /// </summary>
    internal new Color SelectedItemWithFocusBackColor
    {
        get { return (Color)(typeof(System.Windows.Forms.PropertyGrid).GetProperty("SelectedItemWithFocusBackColor")?.GetValue(this, null) ?? Color.Empty); }
        set { typeof(System.Windows.Forms.PropertyGrid).GetProperty("SelectedItemWithFocusBackColor")?.SetValue(this, value, null); }
    }
}
