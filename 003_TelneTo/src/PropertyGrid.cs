/*
 * Shows the public instance properties of a selected object as rows of editor controls, grouped
 * under category headers. Setting SelectedObject rebuilds everything in order: the old panels are
 * disposed, reflection builds an ordered EditorItem list, and CreateLayoutPanels turns each item
 * into a CategoryPanel or a PropertyRowPanel with optional name and value labels. The panels are
 * then added to Controls, and hosts can step in through events. EditorRequested supplies custom
 * editors, ItemInitializing sets each category's first expanded state, and the Raise methods
 * report control changes. The items array is the shared state that all the lookup methods query.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using C1.Win.C1Themes;
using TelneTo.UI;

public class PropertyGrid : ScrollableControl, ISupportInitialize, IC1ThemeControl
{
  /// <summary>
  /// Rows in display order: spacer rows for category headers sit between the property rows. The
  /// array is replaced, not edited, each time the object changes.
  /// </summary>
  private EditorItem[] items = Array.Empty<EditorItem>();
  private object selectedObject;
  private C1Theme currentTheme;
  private Pen linePen;
  private Color lineColor = SystemColors.ButtonShadow;
  /// <summary>
  /// True only while SetSelectedObject rebuilds rows; during that time RaiseControlUpdating stays
  /// silent, so editors filling in their first values raise no ControlUpdating.
  /// </summary>
  private bool isUpdating;
  /// <summary>
  /// Set once any category spacer is created; it adds one GridColors step to the indent of captions
  /// and name labels.
  /// </summary>
  private bool hasCategories;

  // Events
  public event EventHandler<NamedFlagEventArgs> ItemInitializing;
  public event EventHandler<PropertyAttributeEventArgs> EditorRequested;
  public event EventHandler<PropertyControlEventArgs> ControlCreated;
  public event EventHandler<PropertyControlEventArgs> ControlUpdating;
  public new event EventHandler<PropertyControlEventArgs> ControlRemoved;
  public event EventHandler<NamedFlagEventArgs> CategoryExpandChanged;

  public object SelectedObject
  {
    get => selectedObject;
    set => SetSelectedObject(value);
  }

  public void UpdateAllItems()
  {
    foreach (var item in items)
    {
      item.UpdateData();
    }
  }

  /// <summary>
  /// Counts only items whose lead control sits in an available CollapsiblePanel, looking through
  /// one WrapperPanel. Items with no lead control are skipped. When indicators are shown, one pixel
  /// is added per counted item: three visible rows of 24 give 72 + 3 = 75.
  /// </summary>
  public int CalcTotalHeight()
  {
    var height = 0;
    var count = 0;
    foreach (var item in items)
    {
      Control parent = item.LeadControl?.Parent;
      if (parent is WrapperPanel)
      {
        parent = parent.Parent;
      }

      if (parent is CollapsiblePanel panel && panel.IsAvailable)
      {
        height += item.CalcHeight();
        count++;
      }
    }

    return height + (ShowExpandIndicators ? count : 0);
  }

  /// <summary>
  /// The index is a position in items, which includes spacer rows and may be sorted by priority. It
  /// can therefore differ from the property's reflection order. Returns -1 when no name matches.
  /// </summary>
  public int IndexOfProperty(string name)
  {
    for (var index = 0; index < items.Length; index++)
    {
      var item = items[index];
      if (item.PropertyInfo != null && item.PropertyInfo.Name == name)
      {
        return index;
      }
    }

    return -1;
  }

  /// <summary>
  /// Expects an index from IndexOfProperty; an index out of range throws. Unlike CalcTotalHeight,
  /// it does not look through a WrapperPanel, so a wrapped lead control gives null.
  /// </summary>
  public CollapsiblePanel GetGroupAt(int index)
  {
    var item = items[index];
    if (item.PropertyInfo == null)
    {
      return null;
    }

    return item.LeadControl.Parent as CollapsiblePanel;
  }

  public CollapsiblePanel FindGroupByName(string name)
  {
    var control = FindControlByName(name);
    if (control == null)
    {
      return null;
    }

    // Walks up the parent chain until the first CollapsiblePanel ancestor.
    var parent = control.Parent;
    while (!(parent is CollapsiblePanel))
    {
      parent = parent.Parent;
    }

    return parent as CollapsiblePanel;
  }

  public Control FindControlByName(string name)
  {
    // Returns the lead control of the first item with that property name, or null when none
    // matches.
    return items.Where(item => item.PropertyInfo != null && item.PropertyInfo.Name == name).Select(item => item.LeadControl).FirstOrDefault();
  }

  public Control[] FindControlsByName(string name)
  {
    // Returns every control of the first matching item, or null when no item matches.
    return items.Where(item => item.PropertyInfo != null && item.PropertyInfo.Name == name).Select(item => item.Controls.ToArray()).FirstOrDefault();
  }

  /// <summary>
  /// Settings every editor control shares: a property without a public setter is shown but cannot
  /// be edited.
  /// </summary>
  internal static void InitCommon<T>(T control, PropertyInfo property) where T : Control
  {
    // Decides only whether the control is enabled; it has no bearing on whether the row is shown.
    control.Enabled = property.GetSetMethod() != null;
  }

  internal void RaiseControlCreated(PropertyInfo property, Control control)
  {
    ControlCreated?.Invoke(this, new PropertyControlEventArgs(property, control));
  }

  internal void RaiseControlUpdating(PropertyInfo property, Control control)
  {
    // Suppressed while a rebuild is in progress; see isUpdating.
    if (!isUpdating)
    {
      ControlUpdating?.Invoke(this, new PropertyControlEventArgs(property, control));
    }
  }

  internal void RaiseControlRemoved(PropertyInfo property, Control control)
  {
    ControlRemoved?.Invoke(this, new PropertyControlEventArgs(property, control));
  }

  internal void RaiseCategoryExpandChanged(CategoryPanel panel)
  {
    CategoryExpandChanged?.Invoke(this, new NamedFlagEventArgs(panel.CategoryName, panel.IsExpanded));
  }

  /// <summary>
  /// Only bounds.Height is used: the glyph is centred on the point (h/2 − 0.5, h/2 − 0.5) relative
  /// to the current graphics origin. For a height of 20, that point is (9.5, 9.5).
  /// </summary>
  internal void DrawExpandIndicator(Graphics graphics, Rectangle bounds, bool expanded)
  {
    var oldOffsetMode = graphics.PixelOffsetMode;
    graphics.PixelOffsetMode = PixelOffsetMode.Half;
    var center = bounds.Height / 2f - 0.5f;
    // Without a custom icon, the arrow is three points spread by multiples of ArrowSize. With size
    // s, the expanded arrow runs (c−2s, c−s) → (c, c+s) → (c+2s, c−s), a downward chevron. The
    // collapsed arrow is the same shape turned to point right.
    float size = ImageScaler.ArrowSize;
    Image image;
    PointF[] points = null;
    if (expanded)
    {
      image = ExpandedIcon;
      if (image == null)
      {
        points = new[] { new PointF(center - size * 2f, center - size), new PointF(center, center + size), new PointF(center + size * 2f, center - size) };
      }
    }
    else
    {
      image = CollapsedIcon;
      if (image == null)
      {
        points = new[] { new PointF(center - size, center - size * 2f), new PointF(center + size, center), new PointF(center - size, center + size * 2f) };
      }
    }

    if (image != null)
    {
      graphics.DrawImage(image, center - image.Width / 2f, center - image.Height / 2f);
    }
    else
    {
      graphics.SmoothingMode = SmoothingMode.AntiAlias;
      using (var pen = new Pen(Palette.Paper, (float)ImageScaler.ArrowSize))
      {
        graphics.DrawLines(pen, points);
      }

      graphics.SmoothingMode = SmoothingMode.Default;
    }

    // Restores the caller's pixel offset mode so later drawing on the same Graphics is not shifted
    // by half a pixel.
    graphics.PixelOffsetMode = oldOffsetMode;
  }

  protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
  {
    switch (keyData)
    {
      case Keys.Enter:
      {
        // Unless the host has taken over Enter, a key sequence from the resource table is sent.
        // The base class still processes Enter in both cases.
        if (!EnterKeyHandled)
        {
          SendKeys.Send(ResourceStrings.Get(15904));
        }

        break;
      }
    }

    return base.ProcessCmdKey(ref msg, keyData);
  }

  /// <summary>
  /// Passes focus to the first row whose lead control can take it, in items order; rows without a
  /// lead control are skipped.
  /// </summary>
  protected override void OnGotFocus(EventArgs e)
  {
    base.OnGotFocus(e);
    foreach (var item in items)
    {
      if (item.LeadControl == null)
      {
        continue;
      }

      if (item.LeadControl.CanFocus)
      {
        item.LeadControl.Focus();
        return;
      }
    }
  }

  /// <summary>
  /// Drawing stays suspended for the whole rebuild so half-built rows never paint. Old panels are
  /// disposed only when an object was selected before.
  /// </summary>
  private void SetSelectedObject(object value)
  {
    ImageScaler.SuspendDrawing(this);
    if (selectedObject != null)
    {
      DisposeLayoutPanels();
    }

    isUpdating = true;
    selectedObject = value;
    UpdateGridItems();
    if (selectedObject != null)
    {
      var panels = CreateLayoutPanels();
      SuspendLayout();
      // Panels are added from last to first, and each is resumed once it is in place.
      for (var index = panels.Count - 1; index >= 0; index--)
      {
        Controls.Add(panels[index]);
        panels[index].ResumeLayout();
        if (panels[index] is PropertyRowPanel row)
        {
          row.ExpandItemIfPossible();
          // With expand indicators shown, a leading LinkedLabel is centred vertically in its row:
          // a 24-high row with a 16-high label gets Top = 4.
          if (ShowExpandIndicators && row.Controls.Count > 0)
          {
            if (row.Controls[0] is LinkedLabel label)
            {
              label.Top = (row.Height - label.Height) / 2;
            }
          }
        }

        // The event is created with IsChecked = true, so a category is expanded unless a handler
        // clears the flag.
        if (panels[index] is CategoryPanel category && ItemInitializing != null)
        {
          var args = new NamedFlagEventArgs(category.CategoryName, true);
          ItemInitializing?.Invoke(this, args);
          category.Expand(args.IsChecked);
        }
      }

      ResumeLayout();
    }

    ImageScaler.ResumeDrawing(this);
    isUpdating = false;
  }

  void UpdateGridItems()
  {
    if (selectedObject == null)
    {
      return;
    }

    // Gets public instance properties from reflection. The run of properties with the same
    // Category value produces a single spacer. currentCategory starts empty, so leading properties
    // without a category get no spacer.
    var properties = selectedObject.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
    var currentCategory = string.Empty;
    var list = new List<EditorItem>();
    var order = 0;
    var index = 1;
    var ordered = false;
    foreach (var property in properties)
    {
      var categories = property.GetCustomAttributes(typeof(CategoryAttribute), false);
      var categoryAttribute = categories.Length > 0 ? categories[0] as CategoryAttribute : null;
      var layouts = property.GetCustomAttributes(typeof(LayoutAttribute), false);
      // A property without a LayoutAttribute gets a LayoutAttribute built with 0.
      var layout = layouts.Length > 0 ? layouts[0] as LayoutAttribute : new LayoutAttribute(0);
      // A priority of -1 keeps the last order value, so a property without a priority stays with
      // the one before it. Example: A (priority 2), B (priority -1) and C (priority 1) get orders
      // 2, 2 and 1.
      if (layout != null && layout.Priority != -1)
      {
        order = layout.Priority;
        ordered = true;
      }

      var category = categoryAttribute != null ? categoryAttribute.Category : string.Empty;
      if (currentCategory != category)
      {
        // A spacer takes the order of the property that opens its category, so after sorting it
        // stays in front of that property.
        var spacer = new SpacerRow(this, category);
        spacer.Order = order;
        list.Add(spacer);
        currentCategory = category;
        hasCategories = true;
      }

      var item = CreateRowControl(property, layout);
      item.Owner = this;
      item.PropertyInfo = property;
      item.Attribute = layout;
      item.Order = order;
      item.Index = index;
      list.Add(item);
      index++;
    }

    // Sorting happens only when some property set a priority. Ties keep reflection order through
    // Index; in the example above the result is C, A, B.
    items = ordered ? list.OrderBy(item => item.Order).ThenBy(item => item.Index).ToArray() : list.ToArray();
  }

  /// <summary>
  /// Position 12 first lets EditorRequested supply an editor. ReadOnly then forces a TextEditor for
  /// every row. Otherwise the editor is chosen by exact property type and Position. A combination
  /// with no matching case falls through to the final TextEditor, for example a bool with Position
  /// 4. Nullable types are also not matched, so an int? falls through as well.
  /// </summary>
  private EditorItem CreateRowControl(PropertyInfo property, LayoutAttribute layout)
  {
    if (layout.Position == 12 && EditorRequested != null)
    {
      var args = new PropertyAttributeEventArgs(property, layout);
      EditorRequested?.Invoke(this, args);
      if (args.Owner != null)
      {
        return args.Owner;
      }
    }

    if (ReadOnly)
    {
      return new TextEditor();
    }

    int position;
    if (property.PropertyType == typeof(string))
    {
      position = layout.Position;
      switch (position)
      {
        case 1:
        {
          return new TextEditor();
        }
        case 3:
        {
          return new ComboRow();
        }
        case 8:
        {
          return new ButtonRow();
        }
        case 9:
        {
          return new ButtonPairItem();
        }
        case 0:
        case 2:
        {
          return new PlainEditor();
        }
      }
    }

    if (property.PropertyType == typeof(bool))
    {
      position = layout.Position;
      switch (position)
      {
        case 1:
        {
          return new TextEditor();
        }
        case 3:
        {
          return new ComboRow();
        }
        case 6:
        {
          return new CheckEditor(false);
        }
        case 7:
        {
          return new CheckEditor(true);
        }
        case 0:
        case 5:
        {
          return new CheckBoxRow();
        }
      }
    }

    if (property.PropertyType == typeof(int))
    {
      position = layout.Position;
      switch (position)
      {
        case 1:
        {
          return new TextEditor();
        }
        case 3:
        {
          return new ComboRow();
        }
        case 6:
        {
          return new CheckEditor(false);
        }
        case 7:
        {
          return new CheckEditor(true);
        }
        case 10:
        {
          return new IntSliderItem();
        }
        case 0:
        case 4:
        {
          return new NumericEditor();
        }
      }
    }

    if (property.PropertyType == typeof(float))
    {
      position = layout.Position;
      switch (position)
      {
        case 1:
        {
          return new TextEditor();
        }
        case 0:
        case 4:
        {
          return new NumberRow();
        }
        case 11:
        {
          return new DoubleSliderItem();
        }
      }
    }

    if (property.PropertyType == typeof(double))
    {
      position = layout.Position;
      switch (position)
      {
        case 1:
        {
          return new TextEditor();
        }
        case 0:
        case 4:
        {
          return new NumberRow();
        }
        case 11:
        {
          return new DoubleSliderItem();
        }
      }
    }

    if (property.PropertyType == typeof(Color))
    {
      position = layout.Position;
      switch (position)
      {
        case 1:
        {
          return new TextEditor();
        }
        case 0:
        case 4:
        {
          return new ColorRow();
        }
      }
    }

    // IsEnum is false for a nullable enum, so such a property reaches the final TextEditor.
    if (property.PropertyType.IsEnum)
    {
      position = layout.Position;
      switch (position)
      {
        case 1:
        {
          return new TextEditor();
        }
        case 6:
        {
          return new CheckEditor(false);
        }
        case 7:
        {
          return new CheckEditor(true);
        }
        case 0:
        case 3:
        {
          return new ComboRow();
        }
      }
    }

    return new TextEditor();
  }

  /// <summary>
  /// Rows are linked to the most recent CategoryPanel; rows before the first spacer are linked to
  /// none. With the default sizes, name labels end at NameColumnWidth − RowSpacing − 1 = 84 − 2 − 1
  /// = 81.
  /// </summary>
  List<Control> CreateLayoutPanels()
  {
    CategoryPanel category = null;
    var panels = new List<Control>(items.Length);
    var labelWidth = NameColumnWidth - RowSpacing - 1;
    var index = 1;
    foreach (var item in items)
    {
      Control panel;
      if (item is SpacerRow spacer)
      {
        item.BeginInit(LeftPadding, Width - LeftPadding - OuterRightPadding);
        panel = category = new CategoryPanel(this, spacer);
        if (ItemFont != null)
        {
          panel.Font = ItemFont;
        }
      }
      else
      {
        // A captioned row indents like a name label: 12 + 12 (categories present) + Span 1 × 12 =
        // 36. Other rows start after the name column: 84 + 6 + 1 = 91.
        var left = item.Attribute.ShowCaption ? LeftPadding + (hasCategories ? GridColors : 0) + item.Attribute.Span * GridColors : NameColumnWidth + RightPadding + 1;
        // For a width of 300 and left 91, this gives 300 − 91 − 6 − 6 = 197. A row with a value
        // label gives 24 of that to the label, leaving 173 for the editor.
        var width = Width - left - RightPadding - OuterRightPadding;
        if (!string.IsNullOrEmpty(item.Attribute.Label))
        {
          item.BeginInit(left, width - ValueWidth);
        }
        else
        {
          item.BeginInit(left, width);
        }

        panel = new PropertyRowPanel(this, item, category);
        panel.BackColor = BackColor;
        panel.SuspendLayout();
        var nameLabel = CreateNameLabel(item, index, labelWidth);
        var valueLabel = CreateValueLabel(item, index);
        if (item.Controls != null && item.Controls.Count > 0)
        {
          if (nameLabel != null)
          {
            nameLabel.BackColor = panel.BackColor;
            // Labels follow the lead control's top, so they line up even when the editor sits
            // inside a FlowLayoutPanel.
            nameLabel.Top = GetControlTop(item.LeadControl);
            nameLabel.LinkedControl = item.LeadControl;
            panel.Controls.Add(nameLabel);
          }

          panel.Controls.AddRange(item.Controls.ToArray());
          if (valueLabel != null)
          {
            valueLabel.BackColor = panel.BackColor;
            valueLabel.Top = GetControlTop(item.LeadControl);
            valueLabel.LinkedControl = item.LeadControl;
            panel.Controls.Add(valueLabel);
          }
        }
        else
        {
          if (nameLabel != null)
          {
            // A row with no editor controls links its labels to the row panel itself, with a
            // height offset of -1.
            nameLabel.LinkedControl = panel;
            nameLabel.HeightOffset = -1;
            panel.Controls.Add(nameLabel);
          }

          if (valueLabel != null)
          {
            valueLabel.LinkedControl = panel;
            valueLabel.HeightOffset = -1;
            panel.Controls.Add(valueLabel);
          }
        }
      }

      // The current theme reaches only panels built here; rows that already exist are not
      // re-themed when the theme changes.
      currentTheme?.ApplyThemeToControlTree(panel, null);
      // Tab order follows panel order, with headers included.
      panel.TabIndex = panels.Count;
      panels.Add(panel);
      // EndInit runs only after the panel holds its controls.
      item.EndInit(panel);
      index++;
    }

    return panels;
  }

  private LinkedLabel CreateNameLabel(EditorItem item, int index, int width)
  {
    // Captioned and ReadOnlyFlag rows get no separate name label.
    if (item.Attribute.ShowCaption || item.Attribute.ReadOnlyFlag)
    {
      return null;
    }

    var left = LeftPadding + (hasCategories ? GridColors : 0) + item.Attribute.Span * GridColors;
    var label = new LinkedLabel();
    try
    {
      label.Location = new Point(left - 2, 0);
      label.Name = ResourceStrings.Get(15918) + index;
      // Width runs from the indent to the name column's end: 81 − 36 = 45.
      label.Size = new Size(width - left, 4);
      label.Text = ImageScaler.GetDisplayName(item.PropertyInfo) + (ShowSuffix ? ResourceStrings.Get(7902) : string.Empty);
    }
    catch
    {
      label.Dispose();
      throw;
    }

    return label;
  }

  private LinkedLabel CreateValueLabel(EditorItem item, int index)
  {
    if (string.IsNullOrEmpty(item.Attribute.Label))
    {
      return null;
    }

    var gap = ImageScaler.WordGap;
    var anchor = AnchorStyles.Top;
    int left;
    // The value label follows the first editor control plus WordGap and uses that control's
    // left/right anchoring. Without controls, it is pinned to the right edge.
    if (item.Controls != null && item.Controls.Count > 0)
    {
      left = item.Controls[0].Right + gap;
      anchor |= item.Controls[0].Anchor.HasFlag(AnchorStyles.Right) ? AnchorStyles.Right : AnchorStyles.Left;
    }
    else
    {
      left = Width - ValueWidth - RightPadding + gap;
      anchor |= AnchorStyles.Right;
    }

    var label = new LinkedLabel();
    try
    {
      label.Anchor = anchor;
      label.Location = new Point(left, 0);
      label.Name = ResourceStrings.Get(15894) + index;
      label.Size = new Size(ValueWidth, 4);
      label.Text = item.Attribute.Label;
    }
    catch
    {
      label.Dispose();
    }

    return label;
  }

  /// <summary>
  /// Converts a top edge into row-panel coordinates when the control is one level down inside a
  /// FlowLayoutPanel.
  /// </summary>
  private static int GetControlTop(Control control)
  {
    if (control.Parent is FlowLayoutPanel flowPanel)
    {
      return flowPanel.Top + control.Top;
    }

    return control.Top;
  }

  private void DisposeLayoutPanels()
  {
    // items is emptied first, so lookups made after this point no longer hand out disposed
    // controls.
    items = Array.Empty<EditorItem>();
    SuspendLayout();
    // Takes a copy, because disposing a child removes it from Controls while the loop is still
    // running.
    foreach (var control in Controls.Cast<Control>().ToArray())
    {
      control.Dispose();
    }

    Controls.Clear();
    ResumeLayout();
  }

  /// <summary>
  /// A null theme is ignored. Otherwise the theme is kept for rows built later, and its colour
  /// becomes LineColor.
  /// </summary>
  public void ThemeChanged(object theme)
  {
    if (theme == null)
    {
      return;
    }

    currentTheme = theme as C1Theme;
    LineColor = currentTheme.GetColor(ResourceStrings.Get(15939));
  }

  public void BeginInit()
  {
  }

  public void EndInit()
  {
    // Scales the designer sizes by ImageScaler at run time only. LeftPadding and OuterRightPadding
    // are left as set.
    if (!DesignMode)
    {
      NameColumnWidth = ImageScaler.Scale(NameColumnWidth);
      GridColors = ImageScaler.Scale(GridColors);
      RightPadding = ImageScaler.Scale(RightPadding);
      RowSpacing = ImageScaler.Scale(RowSpacing);
      RowHeight = ImageScaler.Scale(RowHeight);
      ValueWidth = ImageScaler.Scale(ValueWidth);
    }

    AutoScroll = true;
  }

  /// <summary>
  /// The pen is built lazily from LineColor. The LineColor setter disposes it, so the next use
  /// builds a pen in the new colour.
  /// </summary>
  internal Pen LinePen => linePen ?? (linePen = new Pen(LineColor));

  [Category("Appearance"), DefaultValue(typeof(Color), "Black")]
  public Color LineColor { get => lineColor;
    set
    {
      lineColor = value;
      linePen?.Dispose();
      linePen = null;
    }
  }

  [Category("Appearance"), DefaultValue(64)]
  public int NameColumnWidth { get; set; } = 84;

  [Category("Appearance"), DefaultValue(12)]
  public int GridColors { get; set; } = 12;

  [Category("Appearance"), DefaultValue(12)]
  public int LeftPadding { get; set; } = 12;

  [Category("Appearance"), DefaultValue(6)]
  public int RightPadding { get; set; } = 6;

  [Category("Appearance"), DefaultValue(6)]
  public int OuterRightPadding { get; set; } = 6;

  [Category("Appearance"), DefaultValue(2)]
  public int RowSpacing { get; set; } = 2;

  [Category("Appearance"), DefaultValue(24)]
  public int RowHeight { get; set; } = 24;

  [Category("Appearance"), DefaultValue(24)]
  public int ValueWidth { get; set; } = 24;

  [Category("Appearance"), DefaultValue(true)]
  public bool ShowExpandIndicators { get; set; } = true;

  [Category("Appearance"), DefaultValue(false)]
  public bool ShowSuffix { get; set; }

  [Category("Appearance")]
  public Image CollapsedIcon { get; set; }

  [Category("Appearance")]
  public Image ExpandedIcon { get; set; }

  [Category("Appearance"), DefaultValue(typeof(Font), null)]
  public Font ItemFont { get; set; }

  [Category("Behavior"), DefaultValue(false)]
  public bool ReadOnly { get; set; }

  [Category("Behavior"), DefaultValue(false)]
  public bool EnterKeyHandled { get; set; }
}
