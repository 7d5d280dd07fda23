/*
 * Edits a bool, int or enum property through one check box, in the EditorItem order. BeginInit
 * creates and places the box, and EndInit loads the value and only then subscribes to
 * CheckedChanged. UpdateData reloads the box, with _updatingData keeping that load from being
 * written back. A click writes true, 1 or enum member 1 when the box means set (false, 0 or member
 * 0 otherwise), then tells the grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// One check box for a bool, int or enum property: checked means a non-zero value (true, 1 or the
/// enum member 1), or the opposite when the editor is inverted.
/// </summary>
public class CheckEditor : EditorItem
{
    private const int chkHeight = 20;
    /// <summary>
    /// Flips the meaning of the box; for example, with inverted true a value of 0 shows the box
    /// checked.
    /// </summary>
    private readonly bool inverted;
    private CustomCheckBox chk;
    private bool _updatingData;
    private PropertyGrid _owner;
    private PropertyInfo _prop;
    private LayoutAttribute _attr;
    private int _index;
    private int _order;

    public CheckEditor(bool inverted)
    {
        this.inverted = inverted;
    }

    public PropertyGrid Owner { get { return _owner; } set { _owner = value; } }
    public PropertyInfo PropertyInfo { get { return _prop; } set { _prop = value; } }
    public LayoutAttribute Attribute { get { return _attr; } set { _attr = value; } }
    public int Index { get { return _index; } set { _index = value; } }
    public int Order { get { return _order; } set { _order = value; } }

    public IReadOnlyList<Control> Controls
    {
        get { return new CustomCheckBox[] { chk }; }
    }

    public Control LeadControl
    {
        get { return chk; }
    }

    public void BeginInit(int left, int width)
    {
        chk = new CustomCheckBox();
        try
        {
            chk.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // Drops the box one pixel further when indicators are shown, as the row then also
            // grows by an extra RowSpacing in CalcHeight.
            chk.Location = new Point(left, Owner.RowSpacing + (Owner.ShowExpandIndicators ? 1 : 0));
            chk.Name = @"check" + Index;
            // The height here is replaced in CalcHeight, which sets the scaled height.
            chk.Size = new Size(width, 2);
            if (Attribute.ShowCaption)
                chk.Text = ImageScaler.GetPropertyDisplayName(PropertyInfo);
            PropertyGrid.InitCommon<CustomCheckBox>(chk, PropertyInfo);
            Owner.RaiseControlCreated(PropertyInfo, chk);
        }
        catch
        {
            // A box that failed to set up is disposed before the exception goes on, so it is not
            // left behind.
            chk.Dispose();
            throw;
        }
    }

    public void EndInit(Control row)
    {
        UpdateData();
        chk.CheckedChanged += CheckEditor_CheckedChanged;
    }

    public void UpdateData()
    {
        _updatingData = true;
        object value = PropertyInfo.GetValue(Owner.SelectedObject);
        // Any non-bool value goes through Convert.ToInt64, so 5 or enum member 2 also shows as
        // set.
        bool set = value is bool flag ? flag : Convert.ToInt64(value) != 0;
        chk.Checked = set != inverted;
        _updatingData = false;
    }

    public int CalcHeight()
    {
        // 20 pixels at 96 DPI; at a factor of 1.5 the box is 30 high, and with indicators the row
        // is 30 + 2 × RowSpacing.
        chk.Height = ImageScaler.ScaleIntW(chkHeight);
        if (Owner.ShowExpandIndicators)
            return chk.Height + Owner.RowSpacing * 2;
        else
            return chk.Height + Owner.RowSpacing;
    }

    private void CheckEditor_CheckedChanged(object sender, EventArgs e)
    {
        if (_updatingData)
            return;

        bool set = chk.Checked != inverted;
        Type type = PropertyInfo.PropertyType;
        // Chooses the boxed value by property type. A property that held 5 becomes 1 once the box
        // is toggled twice.
        object value = type == typeof(bool) ? set : type.IsEnum ? Enum.ToObject(type, set ? 1 : 0) : (object)(set ? 1 : 0);
        PropertyInfo.SetValue(Owner.SelectedObject, value);
        Owner.RaiseControlUpdating(PropertyInfo, chk);
    }
}
