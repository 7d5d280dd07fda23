/*
 * Edits a string property through a plain TextBox, in the EditorItem order. BeginInit creates,
 * sizes and announces the box, disposing it if setup throws. EndInit loads the text and only then
 * subscribes. Every later text change, each keystroke included, is written straight into the
 * selected object and reported to the grid, unless it comes from UpdateData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Plain text box for a string property.
/// </summary>
public class PlainEditor : EditorItem
{
    private TextBox edit;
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
        get { return new TextBox[] { edit }; }
    }

    public Control LeadControl
    {
        get { return edit; }
    }

    public void BeginInit(int left, int width)
    {
        edit = new TextBox();
        try
        {
            // WidthUnits 0 gives the passed width and stretches the box with the row; otherwise
            // the box is WidthUnits × GridColors pixels and fixed.
            edit.Size = new Size(Attribute.WidthUnits == 0 ? width : Attribute.WidthUnits * Owner.GridColors, 4);
            edit.Location = new Point(left, Owner.RowSpacing);
            edit.Name = @"plain" + Index;
            if (Attribute.WidthUnits == 0)
                edit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            PropertyGrid.InitCommon<TextBox>(edit, PropertyInfo);
            Owner.RaiseControlCreated(PropertyInfo, edit);
        }
        catch
        {
            // The half-built box is disposed before the exception is rethrown.
            edit.Dispose();
            throw;
        }
    }

    public void EndInit(Control row)
    {
        UpdateData();
        // Subscribing after the first load keeps that load from raising an update.
        edit.TextChanged += PlainEditor_TextChanged;
    }

    public void UpdateData()
    {
        _updatingData = true;
        // The property must hold a string; the cast throws on any other type.
        edit.Text = (string)PropertyInfo.GetValue(Owner.SelectedObject);
        _updatingData = false;
    }

    public int CalcHeight()
    {
        // RowSpacing above the box, at its y position, and the same again below it.
        return edit.Height + Owner.RowSpacing * 2;
    }

    private void PlainEditor_TextChanged(object sender, EventArgs e)
    {
        if (_updatingData)
            return;

        // Writes the whole text on every change, so the property follows each keystroke.
        PropertyInfo.SetValue(Owner.SelectedObject, edit.Text);
        Owner.RaiseControlUpdating(PropertyInfo, edit);
    }
}
