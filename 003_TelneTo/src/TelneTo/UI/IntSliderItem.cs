/*
 * Edits an int property of the owner's selected object through a combined edit box and slider.
 * BeginInit creates and places the control and reports it to the owner. EndInit copies the current
 * value in and then hooks ValueChanged, after which each user change is written back through
 * reflection and reported. UpdateData refreshes from the object while suppressing that write-back.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;

using TelneTo.UI;

using C1.Win.C1Input;

namespace TelneTo.UI
{
    public class IntSliderItem : EditorItem
    {
        #region Private Fields

        private MIntEditAndSlider slider;        

        /// <summary>
        /// True only inside UpdateData, so OnValueChanged skips the change a refresh causes.
        /// </summary>
        private bool isUpdating;        

        private PropertyGrid owner;

        private PropertyInfo propertyInfo;

        private LayoutAttribute attribute;

        private int index;

        private int order;

        #endregion

        protected internal IntSliderItem() {}

        #region Properties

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
            slider = new TelneTo.UI.MIntEditAndSlider();
            
            // Width units scale by GridColors; for example, 2 units at 25 give an edit width of
            // 50, and zero or less keeps the default.
            if (Attribute.WidthUnits > 0)
                slider.EditWidth = Attribute.WidthUnits * Owner.GridColors;

            slider.Size = new System.Drawing.Size(width, 4);
            slider.Location = new System.Drawing.Point(left, Owner.RowSpacing);
            slider.Name = "SliderEditBox" + Index;
            slider.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            PropertyGrid.InitCommon(slider, PropertyInfo);

            Owner.RaiseControlCreated(PropertyInfo, slider);
        }

        #endregion

        public void EndInit(Control row)
        {
            // The handler is attached on the next line, so setting the value here is neither
            // written back nor reported.
            slider.IntValue = (int)PropertyInfo.GetValue(Owner.SelectedObject);
            slider.ValueChanged += OnValueChanged;                      
        }

        public void UpdateData()
        {
            isUpdating = true;
            // The cast unboxes, so the property must be exactly int or this throws
            // InvalidCastException.
            slider.IntValue = (int)PropertyInfo.GetValue(Owner.SelectedObject);
            isUpdating = false;
        }

        #region CommonLayout
        public int CalcHeight()
        {
            // For example, a 24-pixel slider with RowSpacing 4 needs 32: the top offset set in
            // BeginInit plus an equal gap below.
            return slider.Height + Owner.RowSpacing * 2;
        }
        #endregion

        private void OnValueChanged(object sender, System.EventArgs e)
        {
            if (!isUpdating)
            {            
                PropertyInfo.SetValue(Owner.SelectedObject, slider.IntValue);                
                Owner.RaiseControlUpdating(PropertyInfo, slider);
            }
        }
    }
}
