/*
 * Shows one property of the grid's selected object as text, using the property type's
 * TypeConverter both ways. BeginInit builds and places the text box. EndInit fills it from the
 * property and only then subscribes to TextChanged. UpdateData refreshes the text later, and the
 * _updatingData flag keeps those loads from being written back. Each typed change the converter
 * accepts is set on the selected object and reported to the owner grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TelneTo.UI;

/// <summary>
/// Edits a property of any type as text through the type's converter; read-only when the grid is.
/// </summary>
public class TextEditor : EditorItem
{
    private MTextEdit edit;
    private bool _updatingData;
    private PropertyGrid _owner;
    private PropertyInfo _prop;
    private LayoutAttribute _attr;
    private int _index;
    private int _order;

    public PropertyGrid Owner { get { return _owner; } set { _owner = value; } }
    public PropertyInfo PropertyInfo { get { return _prop; } set { _prop = value; } }
    public LayoutAttribute Attribute { get { return _attr; } set { _attr = value; } }
    public int Index { get { return _index; } set { _index = value; } }
    public int Order { get { return _order; } set { _order = value; } }

    public IReadOnlyList<Control> Controls
    {
        // A new one-element array on each call; it holds null before BeginInit has run.
        get { return new MTextEdit[] { edit }; }
    }

    public Control LeadControl
    {
        get { return edit; }
    }

    public void BeginInit(int left, int width)
    {
        edit = new MTextEdit();
        try
        {
            // A WidthUnits of 0 takes the given width; otherwise the width is units times
            // Owner.GridColors, so 3 units at 20 gives 60.
            edit.Size = new Size(Attribute.WidthUnits == 0 ? width : Attribute.WidthUnits * Owner.GridColors, 4);
            edit.Location = new Point(left, Owner.RowSpacing);
            edit.Name = @"text" + Index;
            // Only full-width boxes stretch with the row; boxes sized in units keep their width.
            if (Attribute.WidthUnits == 0)
                edit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            edit.ReadOnly = Owner.ReadOnly;

            PropertyGrid.InitCommon<MTextEdit>(edit, PropertyInfo);
            Owner.RaiseControlCreated(PropertyInfo, edit);
        }
        catch
        {
            // A failure disposes the new box and rethrows the original exception.
            edit.Dispose();
            throw;
        }
    }

    public void EndInit(Control row)
    {
        // The text is loaded before subscribing, so this first fill is never written back to the
        // property.
        UpdateData();
        edit.TextChanged += TextEditor_TextChanged;
    }

    public void UpdateData()
    {
        _updatingData = true;
        // The flag around this assignment makes TextChanged skip it.
        edit.Text = TypeDescriptor.GetConverter(PropertyInfo.PropertyType).ConvertToString(PropertyInfo.GetValue(Owner.SelectedObject));
        _updatingData = false;
    }

    public int CalcHeight()
    {
        // One row spacing above and one below the box.
        return edit.Height + Owner.RowSpacing * 2;
    }

    /// <summary>
    /// Text the converter cannot read is left in the box and not written.
    /// </summary>
    private void TextEditor_TextChanged(object sender, EventArgs e)
    {
        // Skips text set by UpdateData and boxes of a read-only grid.
        if (_updatingData || edit.ReadOnly)
            return;

        object value;
        try
        {
            value = TypeDescriptor.GetConverter(PropertyInfo.PropertyType).ConvertFromString(edit.Text);
        }
        catch (Exception)
        {
            // Input the converter rejects, such as "12a" for an int, stays in the box while the
            // property keeps its last value.
            return;
        }

        // The object is changed first, then the grid is told which control changed it.
        PropertyInfo.SetValue(Owner.SelectedObject, value);
        Owner.RaiseControlUpdating(PropertyInfo, edit);
    }
}
