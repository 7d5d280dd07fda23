using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// One row of a <see cref="PropertyGrid"/>: the controls editing one property of the selected object.
/// </summary>
public interface EditorItem
{
    PropertyGrid Owner { get; set; }

    PropertyInfo PropertyInfo { get; set; }

    LayoutAttribute Attribute { get; set; }

    int Index { get; set; }

    int Order { get; set; }

    IReadOnlyList<Control> Controls { get; }

    Control LeadControl { get; }

    /// <summary>
    /// Creates the controls at the given left edge and width.
    /// </summary>
    void BeginInit(int left, int width);

    /// <summary>
    /// Called once the row panel holding the controls is built: loads the value and starts listening.
    /// </summary>
    void EndInit(Control row);

    /// <summary>
    /// Reloads the controls from the property.
    /// </summary>
    void UpdateData();

    /// <summary>
    /// Height of the row; also sizes the controls.
    /// </summary>
    int CalcHeight();
}
