/*
 * Builds reflection-driven editor rows for a custom PropertyGrid, with LayoutAttribute supplying
 * per-property width and caption settings. Every row class except SpacerRow creates one input
 * control bound to a PropertyInfo of Owner.SelectedObject. BeginInit must run first because
 * CalcHeight, EndInit and UpdateData all use the control it creates. EndInit loads the current
 * value and then subscribes to the change event, and UpdateData can be called again later to
 * re-read the object. User edits are written back with PropertyInfo.SetValue and announced through
 * RaiseControlUpdating, and an _updatingData flag keeps programmatic loads from being echoed back.
 * SpacerRow has no control and only contributes a category label and Owner.RowHeight.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1Input;
using TelneTo.UI;

/// <summary>
/// 属性编辑器基类事件参数。
/// </summary>
public class PropertyControlEventArgs : EventArgs
{
    private readonly PropertyInfo pi;
    private readonly Control ctrl;

    /// <summary>
    /// Stores the property and control exactly as given, with no null checks, so handlers read back
    /// whatever the raiser passed.
    /// </summary>
    public PropertyControlEventArgs(PropertyInfo pi, Control ctrl)
    {
        this.pi = pi;
        this.ctrl = ctrl;
    }

    /// <summary>
    /// 获取当前编辑属性。
    /// </summary>
    public PropertyInfo TargetProperty
    {
        get { return pi; }
    }

    /// <summary>
    /// 编辑器控件。
    /// </summary>
    public Control TargetControl
    {
        get { return ctrl; }
    }
}

/// <summary>
/// 自定义编辑器特性，适用于实现 <c>EditorItem</c> 接口的编辑器。
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class LayoutAttribute : Attribute
{
    /// <summary>
    /// Set only through the constructor and read through Position; an attribute written without an
    /// argument gets 0.
    /// </summary>
    private readonly int r;
    private int _width;
    private int _order;
    private string _caption;
    private bool _label;
    private bool _wrap;
    /// <summary>
    /// Backs Priority. It is the only layout field with a non-default initial value, so an
    /// attribute that never sets Priority reports -1 rather than 0.
    /// </summary>
    private int _height = -1;

    /// <summary>
    /// 使用指定编辑器索引（预定义）初始化特性。
    /// </summary>
    public LayoutAttribute(int r = 0)
    {
        this.r = r;
    }

    /// <summary>
    /// 获取编辑器索引。
    /// </summary>
    public int Position
    {
        get { return r; }
    }

    /// <summary>
    /// 由用户指定的宽度。
    /// </summary>
    public int WidthUnits
    {
        get { return _width; }
        set { _width = value; }
    }

    /// <summary>
    /// Backed by _order, a field separate from the Order property that the editor rows keep
    /// themselves.
    /// </summary>
    public int Span
    {
        get { return _order; }
        set { _order = value; }
    }

    /// <summary>
    /// 由用户明确指示被编辑对象的标题。
    /// </summary>
    public string Label
    {
        get { return _caption; }
        set { _caption = value; }
    }

    /// <summary>
    /// 是否显示标签。
    /// </summary>
    public bool ShowCaption
    {
        get { return _label; }
        set { _label = value; }
    }

    public bool ReadOnlyFlag
    {
        get { return _wrap; }
        set { _wrap = value; }
    }

    public int Priority
    {
        get { return _height; }
        set { _height = value; }
    }
}

/// <summary>
/// 按钮编辑器。
/// </summary>
public class ButtonRow : EditorItem
{
    /// <summary>
    /// Unscaled pixel height; CalcHeight passes it through ImageScaler.ScaleIntW before applying it
    /// to the button.
    /// </summary>
    private const int btnHeight = 20;
    private C1Button btn;
    private PropertyGrid _owner;
    private PropertyInfo _prop;
    private LayoutAttribute _attr;
    private int _index;
    private int _order;

    #region 编辑器实现

    public PropertyGrid Owner { get { return _owner; } set { _owner = value; } }
    public PropertyInfo PropertyInfo { get { return _prop; } set { _prop = value; } }
    public LayoutAttribute Attribute { get { return _attr; } set { _attr = value; } }
    public int Index { get { return _index; } set { _index = value; } }
    public int Order { get { return _order; } set { _order = value; } }

    public IReadOnlyList<Control> Controls
    {
        // Returns a new one-element array on each call; before BeginInit the single element is
        // null.
        get { return new C1Button[] { btn }; }
    }

    public Control LeadControl
    {
        get { return btn; }
    }

    /// <summary>
    /// 初始化继承自<c>EditorItem</c>。
    /// </summary>
    public void BeginInit(int left, int width)
    {
        btn = new C1.Win.C1Input.C1Button();
        try
        {
            // The top offset is RowSpacing, plus one pixel only when ShowExpandIndicators is off,
            // which matches the two branches of CalcHeight. With RowSpacing 4 and a 20-pixel
            // button, the button sits at y 4 in a 28-pixel row, or at y 5 in a 25-pixel row.
            btn.Location = new Point(left, Owner.RowSpacing + (Owner.ShowExpandIndicators ? 0 : 1));
            btn.Name = @"button" + Index;
            // CalcHeight later overwrites the height 2. WidthUnits 0 takes the supplied width and
            // anchors right so the button stretches with the row. Otherwise the width is
            // WidthUnits * Owner.GridColors, for example 3 * 20 = 60, and it stays fixed.
            btn.Size = new Size(Attribute.WidthUnits == 0 ? width : Attribute.WidthUnits * Owner.GridColors, 2);
            if(Attribute.WidthUnits == 0)
                btn.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            // The created notification is raised last, after every setting above and the shared
            // InitCommon set-up have been applied to the control.
            PropertyGrid.InitCommon<C1.Win.C1Input.C1Button>(btn, PropertyInfo);
            Owner.RaiseControlCreated(PropertyInfo, btn);
        }
        catch
        {
            // If configuring fails, the half-built button is disposed before the exception is
            // rethrown; btn still refers to the disposed control afterwards.
            btn.Dispose();
            throw;
        }
    }

    public void EndInit(Control row)
    {
        // The value is loaded before Click is subscribed. Because the handler is attached here,
        // each extra EndInit call attaches it once more.
        UpdateData();
        btn.Click += ButtonEditor_Click;
    }

    /// <summary>
    /// 计算高度，同时设置到左侧控件。
    /// </summary>
    public int CalcHeight()
    {
        // The height is set here rather than in BeginInit, so the button's size is only final once
        // CalcHeight has run.
        btn.Height = ImageScaler.ScaleIntW(btnHeight);
        if (Owner.ShowExpandIndicators)  // 带标签
            return btn.Height + Owner.RowSpacing * 2;
        else  // 无标签
            return btn.Height + Owner.RowSpacing + 1;
    }

    /// <summary>
    /// 更新数据。
    /// </summary>
    public void UpdateData()
    {
        // The cast requires a string-typed property; any other boxed type throws
        // InvalidCastException.
        btn.Text = (string)PropertyInfo.GetValue(Owner.SelectedObject);
    }

    /// <summary>
    /// 按钮点击事件。
    /// </summary>
    private void ButtonEditor_Click(object sender, EventArgs e)
    {
        // A click only reports the property and button through RaiseControlRemoved and does not
        // write to the selected object.
        Owner.RaiseControlRemoved(PropertyInfo, btn);
    }

    #endregion
}

/// <summary>
/// 可选 CheckBox 编辑器。
/// </summary>
public class CheckBoxRow : EditorItem
{
    private const int chkHeight = 20;
    private CustomCheckBox chk;
    /// <summary>
    /// True while UpdateData assigns Checked. The CheckedChanged event that this assignment raises
    /// is then neither written back nor reported as a user edit.
    /// </summary>
    private bool _updatingData;
    private PropertyGrid _owner;
    private PropertyInfo _prop;
    private LayoutAttribute _attr;
    private int _index;
    private int _order;

    #region 编辑器实现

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

    /// <summary>
    /// 初始化继承自<c>EditorItem</c>。
    /// </summary>
    public void BeginInit(int left, int width)
    {
        chk = new CustomCheckBox();
        try
        {
            chk.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // The one-pixel shift is the opposite of ButtonRow and applies when
            // ShowExpandIndicators is on. With RowSpacing 4, the box sits at y 5 in a height+8
            // row, or at y 4 in a height+4 row with no bottom margin.
            chk.Location = new Point(left, Owner.RowSpacing + (Owner.ShowExpandIndicators ? 1 : 0));
            chk.Name = @"check" + Index;
            // The check box always spans the given width and ignores WidthUnits; CalcHeight
            // replaces the height 2.
            chk.Size = new Size(width, 2);
            // The caption is the property's display name only when ShowCaption is true; otherwise
            // the box shows no text.
            if (Attribute.ShowCaption)
                chk.Text = ImageScaler.GetPropertyDisplayName(PropertyInfo);
            PropertyGrid.InitCommon<CustomCheckBox>(chk, PropertyInfo);
            Owner.RaiseControlCreated(PropertyInfo, chk);
        }
        catch
        {
            chk.Dispose();
            throw;
        }
    }

    public void EndInit(Control row)
    {
        UpdateData();
        chk.CheckedChanged += ChkEditor_CheckedChanged;
    }

    /// <summary>
    /// 更新数据。
    /// </summary>
    public void UpdateData()
    {
        _updatingData = true;
        // The unboxing cast requires a bool-typed property.
        chk.Checked = (bool)PropertyInfo.GetValue(Owner.SelectedObject);
        _updatingData = false;
    }

    /// <summary>
    /// 计算高度，同时设置到左侧控件。
    /// </summary>
    public int CalcHeight()
    {
        chk.Height = ImageScaler.ScaleIntW(chkHeight);

        if (Owner.ShowExpandIndicators)  // 带标签
            return chk.Height + Owner.RowSpacing * 2;
        else  // 无标签
            return chk.Height + Owner.RowSpacing;
    }

    #endregion

    /// <summary>
    /// CheckBox 点击事件。
    /// </summary>
    private void ChkEditor_CheckedChanged(object sender, EventArgs e)
    {
        // Skips changes caused by UpdateData, so reloading from the object does not write the same
        // value back or raise an update.
        if (_updatingData)
            return;

        // The object is changed before the owner is notified, so RaiseControlUpdating listeners
        // already see the new value.
        PropertyInfo.SetValue(Owner.SelectedObject, chk.Checked);
        Owner.RaiseControlUpdating(PropertyInfo, chk);
    }
}

/// <summary>
/// 颜色按钮编辑器。
/// </summary>
public class ColorRow : EditorItem
{
    private const int btnHeight = 20;
    private ColorButton btn;
    private PropertyGrid _owner;
    private PropertyInfo _prop;
    private LayoutAttribute _attr;
    private int _index;
    private int _order;

    #region 编辑器实现

    public PropertyGrid Owner { get { return _owner; } set { _owner = value; } }
    public PropertyInfo PropertyInfo { get { return _prop; } set { _prop = value; } }
    public LayoutAttribute Attribute { get { return _attr; } set { _attr = value; } }
    public int Index { get { return _index; } set { _index = value; } }
    public int Order { get { return _order; } set { _order = value; } }

    public IReadOnlyList<Control> Controls
    {
        get { return new ColorButton[] { btn }; }
    }

    public Control LeadControl
    {
        get { return btn; }
    }

    /// <summary>
    /// 初始化继承自<c>EditorItem</c>。
    /// </summary>
    public void BeginInit(int left, int width)
    {
        btn = new ColorButton();
        try
        {
            // Uses the same placement as ButtonRow: one extra pixel from the top only when
            // ShowExpandIndicators is off, matching RowSpacing + 1 in CalcHeight.
            btn.Location = new Point(left, Owner.RowSpacing + (Owner.ShowExpandIndicators ? 0 : 1));
            btn.Name = @"button" + Index;
            btn.Size = new Size(Attribute.WidthUnits == 0 ? width : Attribute.WidthUnits * Owner.GridColors, 2);
            if(Attribute.WidthUnits == 0)
                btn.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            PropertyGrid.InitCommon<ColorButton>(btn, PropertyInfo);
            Owner.RaiseControlCreated(PropertyInfo, btn);
        }
        catch
        {
            btn.Dispose();
            throw;
        }
    }

    public void EndInit(Control row)
    {
        UpdateData();
        btn.ColorChanged += ColorEditor_ValueChanged;
    }

    /// <summary>
    /// 更新数据。
    /// </summary>
    public void UpdateData()
    {
        // Requires a Color-typed property. The first load happens in EndInit before ColorChanged
        // is subscribed, so it is not written back.
        btn.SelectedColor = (Color)PropertyInfo.GetValue(Owner.SelectedObject);
    }

    /// <summary>
    /// 计算高度，同时设置到左侧控件。
    /// </summary>
    public int CalcHeight()
    {
        btn.Height = ImageScaler.ScaleIntW(btnHeight);

        if (Owner.ShowExpandIndicators)  // 带标签
            return btn.Height + Owner.RowSpacing * 2;
        else  // 无标签
            return btn.Height + Owner.RowSpacing + 1;
    }

    /// <summary>
    /// 颜色更改事件。
    /// </summary>
    private void ColorEditor_ValueChanged(object sender, EventArgs e)
    {
        // Writes the chosen color to the selected object, then notifies the owner.
        PropertyInfo.SetValue(Owner.SelectedObject, btn.SelectedColor);
        Owner.RaiseControlUpdating(PropertyInfo, btn);
    }

    #endregion
}

/// <summary>
/// ComboBox 编辑器。
/// </summary>
public class ComboRow : EditorItem
{
    private FocusComboBox cb;
    private bool _updatingData;
    private PropertyGrid _owner;
    private PropertyInfo _prop;
    private LayoutAttribute _attr;
    private int _index;
    private int _order;

    #region 编辑器实现

    public PropertyGrid Owner { get { return _owner; } set { _owner = value; } }
    public PropertyInfo PropertyInfo { get { return _prop; } set { _prop = value; } }
    public LayoutAttribute Attribute { get { return _attr; } set { _attr = value; } }
    public int Index { get { return _index; } set { _index = value; } }
    public int Order { get { return _order; } set { _order = value; } }

    public IReadOnlyList<Control> Controls
    {
        get { return new FocusComboBox[] { cb }; }
    }

    public Control LeadControl
    {
        get { return cb; }
    }

    /// <summary>
    /// 初始化继承自<c>EditorItem</c>。
    /// </summary>
    public void BeginInit(int left, int width)
    {
        // The combo stays in ISupportInitialize begin-init state until EndInit, so the two calls
        // must be made as a pair and in that order.
        cb = new FocusComboBox();
        ((ISupportInitialize)cb).BeginInit();

        cb.DropDownStyle = DropDownStyle.DropDownList;
        // Width follows the same WidthUnits rule as the other editors. CalcHeight does not use the
        // height 1 and reads the combo's actual Height instead.
        cb.Size = new Size(Attribute.WidthUnits == 0 ? width : Attribute.WidthUnits * Owner.GridColors, 1);
        // There is no one-pixel offset here: the top is always RowSpacing, matching the symmetric
        // RowSpacing * 2 in CalcHeight.
        cb.Location = new Point(left, Owner.RowSpacing);
        cb.Name = @"combo" + Index;

        if (Attribute.WidthUnits == 0)
            cb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

        // 启用 Touch
        ImageScaler.SetTouchEnable(cb);

        PropertyGrid.InitCommon<FocusComboBox>(cb, PropertyInfo);

        // Only enum properties get items here: one ComboItem per value, in Enum.GetValues order,
        // showing its display name and keeping the value. String, bool and int properties get no
        // items from this method.
        if (PropertyInfo.PropertyType.IsEnum)
        {
            foreach (object item in Enum.GetValues(PropertyInfo.PropertyType))
            {
                cb.Items.Add(new ComboItem(ImageScaler.GetEnumDisplayName((Enum)item), (Enum)item));
            }
        }

        Owner.RaiseControlCreated(PropertyInfo, cb);
    }

    public void EndInit(Control row)
    {
        ((ISupportInitialize)cb).EndInit();

        // The value is loaded after init mode ends and before the selection handler is attached.
        UpdateData();

        cb.SelectedItemChanged += CbEditor_SelectedItemChanged;
    }

    /// <summary>
    /// 更新数据。
    /// </summary>
    public void UpdateData()
    {
        _updatingData = true;

        // Branches on property type. A string sets the text, an enum selects the item whose stored
        // value equals the current one, and other types use the value as an item index.
        if (PropertyInfo.PropertyType == typeof(string))
        {
            cb.Text = (string)PropertyInfo.GetValue(Owner.SelectedObject);
        }
        else if (PropertyInfo.PropertyType.IsEnum)
        {
            Enum enumValue = PropertyInfo.GetValue(Owner.SelectedObject) as Enum;
            // If no item matches, or the value is null, SelectedIndex is left as it was.
            for (int i = 0; i < cb.Items.Count; ++i)
            {
                ComboItem pair = cb.Items[i] as ComboItem;
                if (pair != null && object.Equals(pair.Value, enumValue))
                {
                    cb.SelectedIndex = i;
                    break;
                }
            }
        }
        else
        {
            // With an empty list there is nothing to index, so the method returns early after
            // clearing the guard, and later user selections are still handled.
            if (cb.Items.Count == 0)
            {
                _updatingData = false;
                return;
            }

            // A bool maps false to index 0 and true to index 1. Any other type must unbox as int,
            // so for example the value 2 selects the third item.
            if (PropertyInfo.PropertyType == typeof(bool))
                cb.SelectedIndex = ((bool)PropertyInfo.GetValue(Owner.SelectedObject)) ? 1 : 0;
            else
                cb.SelectedIndex = (int)PropertyInfo.GetValue(Owner.SelectedObject);
        }

        _updatingData = false;
    }

    /// <summary>
    /// 计算高度，同时设置到左侧控件。
    /// </summary>
    public int CalcHeight()
    {
        // No scaling is applied here: the row is the combo's own height plus RowSpacing above and
        // below.
        return cb.Height + Owner.RowSpacing * 2;
    }

    #endregion

    /// <summary>
    /// 下拉指示值更改事件。
    /// </summary>
    private void CbEditor_SelectedItemChanged(object sender, EventArgs e)
    {
        if (_updatingData)
            return;

        ComboItem pair;
        // Mirrors UpdateData. A string writes the text and an enum writes the selected ComboItem's
        // value. A bool writes SelectedIndex == 1, so index 0 or no selection (-1) gives false,
        // and other types write the raw index.
        if (PropertyInfo.PropertyType == typeof(string))
        {
            PropertyInfo.SetValue(Owner.SelectedObject, cb.Text);
        }
        else if (PropertyInfo.PropertyType.IsEnum && (pair = cb.SelectedItem as ComboItem) != null)
        {
            PropertyInfo.SetValue(Owner.SelectedObject, pair.Value);
        }
        else
        {
            if (PropertyInfo.PropertyType == typeof(bool))
                PropertyInfo.SetValue(Owner.SelectedObject, cb.SelectedIndex == 1);
            else
                PropertyInfo.SetValue(Owner.SelectedObject, cb.SelectedIndex);
        }
        Owner.RaiseControlUpdating(PropertyInfo, cb);
    }

    /// <summary>
    /// 下拉项（显示文本与枚举值）。
    /// </summary>
    private class ComboItem
    {
        private readonly string display;
        private readonly Enum val;

        internal ComboItem(string display, Enum val)
        {
            this.display = display;
            this.val = val;
        }

        internal Enum Value { get { return val; } }

        /// <summary>
        /// The combo shows the text returned here, while Value keeps the enum that is written back
        /// to the property.
        /// </summary>
        public override string ToString()
        {
            return display;
        }
    }
}

/// <summary>
/// 编辑器事件参数。
/// </summary>
public class PropertyAttributeEventArgs : EventArgs
{
    private readonly PropertyInfo pi;
    private readonly LayoutAttribute attr;
    /// <summary>
    /// Null until it is assigned through Owner; nothing in this class sets it.
    /// </summary>
    private EditorItem prop;

    public PropertyAttributeEventArgs(PropertyInfo pi, LayoutAttribute attr)
    {
        this.pi = pi;
        this.attr = attr;
    }

    /// <summary>
    /// 当前属性。
    /// </summary>
    public PropertyInfo Property
    {
        get { return pi; }
    }

    /// <summary>
    /// 特性。
    /// </summary>
    public LayoutAttribute Attribute
    {
        get { return attr; }
    }

    /// <summary>
    /// 返回当前项。返回前须设定该属性。
    /// </summary>
    public EditorItem Owner
    {
        get { return prop; }
        set { prop = value; }
    }
}

/// <summary>
/// 数值编辑器。
/// </summary>
public class NumberRow : EditorItem
{
    private MDoubleEdit edit;
    private bool _updatingData;
    private PropertyGrid _owner;
    private PropertyInfo _prop;
    private LayoutAttribute _attr;
    private int _index;
    private int _order;

    #region 编辑器实现

    public PropertyGrid Owner { get { return _owner; } set { _owner = value; } }
    public PropertyInfo PropertyInfo { get { return _prop; } set { _prop = value; } }
    public LayoutAttribute Attribute { get { return _attr; } set { _attr = value; } }
    public int Index { get { return _index; } set { _index = value; } }
    public int Order { get { return _order; } set { _order = value; } }

    public IReadOnlyList<Control> Controls
    {
        get { return new MDoubleEdit[] { edit }; }
    }

    public Control LeadControl
    {
        get { return edit; }
    }

    /// <summary>
    /// 初始化继承自<c>EditorItem</c>。
    /// </summary>
    public void BeginInit(int left, int width)
    {
        // Uses the same ISupportInitialize pairing as ComboRow: EndInit must follow this
        // BeginInit.
        edit = new MDoubleEdit();
        ((ISupportInitialize)edit).BeginInit();

        // This class does not use the height 4 again; CalcHeight reads the editor's actual Height.
        edit.Size = new Size(Attribute.WidthUnits == 0 ? width : Attribute.WidthUnits * Owner.GridColors, 4);
        edit.Location = new Point(left, Owner.RowSpacing);
        // The control name is a resource string followed by the row index.
        edit.Name = ResourceStrings.GetString(15887) + Index;
        edit.VisibleButtons = DropDownControlButtonFlags.UpDown;

        if (Attribute.WidthUnits == 0)
            edit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

        PropertyGrid.InitCommon<MDoubleEdit>(edit, PropertyInfo);

        Owner.RaiseControlCreated(PropertyInfo, edit);
    }

    public void EndInit(Control row)
    {
        ((ISupportInitialize)edit).EndInit();

        UpdateData();

        edit.ValueChanged += NumEditor_ValueChanged;
    }

    /// <summary>
    /// 更新数据。
    /// </summary>
    public void UpdateData()
    {
        _updatingData = true;

        // Only float and double are handled. A float property uses FloatValue, and every other
        // type is unboxed as double, so an int or decimal property throws InvalidCastException.
        if (PropertyInfo.PropertyType == typeof(float))
            edit.FloatValue = (float)PropertyInfo.GetValue(Owner.SelectedObject);
        else
            edit.DoubleValue = (double)PropertyInfo.GetValue(Owner.SelectedObject);

        _updatingData = false;
    }

    /// <summary>
    /// 计算高度，同时设置到左侧控件。
    /// </summary>
    public int CalcHeight()
    {
        return edit.Height + Owner.RowSpacing * 2;
    }

    #endregion

    /// <summary>
    /// 数值更改事件。
    /// </summary>
    private void NumEditor_ValueChanged(object sender, EventArgs e)
    {
        if (_updatingData)
            return;

        // Uses the same float/double split as UpdateData, so the boxed value passed to SetValue
        // matches the property type.
        if (PropertyInfo.PropertyType == typeof(float))
            PropertyInfo.SetValue(Owner.SelectedObject, edit.FloatValue);
        else
            PropertyInfo.SetValue(Owner.SelectedObject, edit.DoubleValue);

        Owner.RaiseControlUpdating(PropertyInfo, edit);
    }
}

/// <summary>
/// A row with no controls that carries only a category label and reserves Owner.RowHeight of
/// vertical space.
/// </summary>
internal class SpacerRow : EditorItem
{
    private PropertyGrid _owner;
    private PropertyInfo _prop;
    private LayoutAttribute _attr;
    private int _index;
    private int _order;
    private readonly string _category;

    /// <summary>
    /// Only Owner and the category are set here; PropertyInfo, Attribute, Index and Order stay null
    /// or 0 until assigned.
    /// </summary>
    internal SpacerRow(PropertyGrid owner, string category)
    {
        Owner = owner;
        _category = category;
    }

    #region 编辑器实现

    public PropertyGrid Owner { get { return _owner; } set { _owner = value; } }
    public PropertyInfo PropertyInfo { get { return _prop; } set { _prop = value; } }
    public LayoutAttribute Attribute { get { return _attr; } set { _attr = value; } }
    public int Index { get { return _index; } set { _index = value; } }
    public int Order { get { return _order; } set { _order = value; } }
    public string Label { get { return _category; } }
    /// <summary>
    /// Both return null rather than an empty list, so code that walks a row's controls must check
    /// for null.
    /// </summary>
    public IReadOnlyList<Control> Controls { get { return null; } }
    public Control LeadControl { get { return null; } }

    public void BeginInit(int left, int width) { }

    public void EndInit(Control row) { }

    public void UpdateData() { }

    /// <summary>
    /// The height comes directly from the owner's RowHeight, since there is no control to measure.
    /// </summary>
    public int CalcHeight() { return Owner.RowHeight; }

    #endregion
}
