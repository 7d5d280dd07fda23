/*
 * Edits an int property with an MIntEdit that has up/down buttons. BeginInit opens the control's
 * ISupportInitialize batch, then sizes, names and announces it. EndInit closes the batch, loads
 * the value and only then subscribes to ValueChanged. Each later change is written straight into
 * the selected object and reported to the grid, unless it comes from UpdateData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1Input;
using TelneTo.UI;

/// <summary>
/// Integer edit with up/down buttons for an int property.
/// </summary>
public class NumericEditor : EditorItem
{
    private MIntEdit edit;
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
        get { return new MIntEdit[] { edit }; }
    }

    public Control LeadControl
    {
        get { return edit; }
    }

    public void BeginInit(int left, int width)
    {
        edit = new MIntEdit();
        ((ISupportInitialize)edit).BeginInit();

        // With WidthUnits 0 the edit takes the given width and is anchored to stretch with the
        // row. Otherwise it is WidthUnits × GridColors pixels and fixed; for example, 3 units × 20
        // gives 60.
        edit.Size = new Size(Attribute.WidthUnits == 0 ? width : Attribute.WidthUnits * Owner.GridColors, 4);
        edit.Location = new Point(left, Owner.RowSpacing);
        edit.Name = @"int" + Index;
        edit.VisibleButtons = DropDownControlButtonFlags.UpDown;

        if (Attribute.WidthUnits == 0)
            edit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

        PropertyGrid.InitCommon<MIntEdit>(edit, PropertyInfo);

        Owner.RaiseControlCreated(PropertyInfo, edit);
    }

    public void EndInit(Control row)
    {
        ((ISupportInitialize)edit).EndInit();

        UpdateData();

        edit.ValueChanged += IntEditor_ValueChanged;
    }

    public void UpdateData()
    {
        _updatingData = true;
        // Unboxing needs the property value to be an int; any other type throws here.
        edit.IntValue = (int)PropertyInfo.GetValue(Owner.SelectedObject);
        _updatingData = false;
    }

    public int CalcHeight()
    {
        // The edit sits at y = RowSpacing, so the row leaves RowSpacing above and below it.
        return edit.Height + Owner.RowSpacing * 2;
    }

    private void IntEditor_ValueChanged(object sender, EventArgs e)
    {
        // Set while UpdateData loads the edit, so a reload is not written back or reported.
        if (_updatingData)
            return;

        PropertyInfo.SetValue(Owner.SelectedObject, edit.IntValue);
        Owner.RaiseControlUpdating(PropertyInfo, edit);
    }
}
