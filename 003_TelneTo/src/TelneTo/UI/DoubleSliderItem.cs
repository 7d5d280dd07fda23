/*
 * Edits a float or double property of the owner's selected object through a combined edit box and
 * slider. BeginInit builds and places the control and reports it to the owner. EndInit loads the
 * current value and only then hooks ValueChanged. After that, each edit is written back through
 * reflection and reported, while UpdateData refreshes from the object without echoing the value
 * back.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;

using TelneTo.UI;

using C1.Win.C1Input;

namespace TelneTo.UI
{
    public class DoubleSliderItem : EditorItem
    {
        private MDoubleEditAndSlider slider;        

        /// <summary>
        /// Set while UpdateData pushes the object's value into the slider, so OnValueChanged
        /// ignores the change this causes instead of writing it back as a user edit.
        /// </summary>
        private bool isUpdating;

        private PropertyGrid owner;

        private PropertyInfo propertyInfo;

        private LayoutAttribute attribute;

        private int index;

        private int order;

        protected internal DoubleSliderItem() {}

        public PropertyGrid Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        public PropertyInfo PropertyInfo
        {
            get { return propertyInfo; }
            set { propertyInfo = value; }
        }

        public LayoutAttribute Attribute
        {
            get { return attribute; }
            set { attribute = value; }
        }

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public int Order
        {
            get { return order; }
            set { order = value; }
        }

        public IReadOnlyList<Control> Controls
        {
            get { return new[] { slider }; }
        }

        public Control LeadControl
        {
            get { return slider; }
        }

        public void BeginInit(int left, int width)
        {
            slider = new TelneTo.UI.MDoubleEditAndSlider();

            // A positive WidthUnits fixes the edit part's width; for example, 3 units with
            // GridColors 20 gives 60, and zero keeps the control's default.
            if (Attribute.WidthUnits > 0)
                slider.EditWidth = Attribute.WidthUnits * Owner.GridColors;

            slider.Size = new System.Drawing.Size(width, 4);
            slider.Location = new System.Drawing.Point(left, Owner.RowSpacing);
            slider.Name = "NumericEditBox" + Index;
            slider.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            PropertyGrid.InitCommon(slider, PropertyInfo);

            Owner.RaiseControlCreated(PropertyInfo, slider);
        }

        public void EndInit(Control row)
        {
            // Loading before subscribing keeps the initial value from firing OnValueChanged.
            UpdateData();
            slider.ValueChanged += OnValueChanged;
        }

        public void UpdateData()
        {
            isUpdating = true;
            // Unboxing needs the exact type: float goes through FloatValue and anything else is
            // cast to double, so a property of another type throws InvalidCastException here.
            if (PropertyInfo.PropertyType == typeof(float))
                slider.FloatValue = (float)PropertyInfo.GetValue(Owner.SelectedObject);
            else
                slider.DoubleValue = (double)PropertyInfo.GetValue(Owner.SelectedObject);
            isUpdating = false;
        }

        public int CalcHeight()
        {
            return slider.Height + Owner.RowSpacing * 2;
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            if (!isUpdating)
            {
                if (PropertyInfo.PropertyType == typeof(float))
                    PropertyInfo.SetValue(Owner.SelectedObject, slider.FloatValue);
                else
                    PropertyInfo.SetValue(Owner.SelectedObject, slider.DoubleValue);

                // The owner is told only after the value is stored, so listeners read the updated
                // property.
                Owner.RaiseControlUpdating(PropertyInfo, slider);
            }
        }
    }
}
