using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;

using TelneTo.UI;

using C1.Win.C1Input;

namespace TelneTo.UI
{
    /// <summary>
    /// A view showing a pair of buttons for a property.
    /// </summary>
    public class ButtonPairItem : EditorItem
    {
        /// <summary>
        /// ボタンの高さ
        /// </summary>
        const int ButtonHeight = 20;

        /// <summary>
        /// The buttons for the first and the second part of the value.
        /// </summary>
        private C1Button firstButton, secondButton;

        private PropertyGrid owner;

        private PropertyInfo propertyInfo;

        private LayoutAttribute attribute;

        private int index;

        private int order;

        /// <summary>
        /// Returns the view's owner.
        /// </summary>
        public PropertyGrid Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        /// <summary>
        /// Returns the view's property.
        /// </summary>
        public PropertyInfo PropertyInfo
        {
            get { return propertyInfo; }
            set { propertyInfo = value; }
        }

        /// <summary>
        /// Returns the view's layout attribute.
        /// </summary>
        public LayoutAttribute Attribute
        {
            get { return attribute; }
            set { attribute = value; }
        }

        /// <summary>
        /// Returns the view's index.
        /// </summary>
        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        /// <summary>
        /// Returns the view's order.
        /// </summary>
        public int Order
        {
            get { return order; }
            set { order = value; }
        }

        /// <summary>
        /// Returns all controls occupied by this view.
        /// </summary>
        public IReadOnlyList<Control> Controls
        {
            get { return new[] { firstButton, secondButton }; }
        }

        /// <summary>
        /// Returns the view's lead control.
        /// </summary>
        public Control LeadControl
        {
            get { return firstButton; }
        }

        /// <summary>
        /// Called to initialize the view.
        /// </summary>
        public void BeginInit(int left, int width)
        {
            // 2つのボタンをつくる
            firstButton = new C1Button();
            secondButton = new C1Button();            
            
            try
            {
                // The row gains one extra pixel of top offset when expand indicators are hidden,
                // matching the RowSpacing + 1 height in CalcHeight.
                firstButton.Location = new Point(left, Owner.RowSpacing + (Owner.ShowExpandIndicators ? 0 : 1));
                firstButton.Name = "bs" + Index + "1";
                // With WidthUnits 0 each button takes half the given width and stretches with the
                // row; with WidthUnits 3 and GridColors 10 it is a fixed 30. The height of 2 is
                // replaced in CalcHeight.
                firstButton.Size = new Size(Attribute.WidthUnits == 0 ? width / 2 : Attribute.WidthUnits * Owner.GridColors, 2);
                firstButton.Text = "x";                
                if (Attribute.WidthUnits == 0)
                    firstButton.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;

                PropertyGrid.InitCommon(firstButton, PropertyInfo);

                // The second button starts right after the first plus the owner's right padding,
                // so the first button's width must be set before this line.
                secondButton.Location = new Point(left + firstButton.Width + Owner.RightPadding, Owner.RowSpacing + (Owner.ShowExpandIndicators ? 0 : 1));
                secondButton.Name = "bs" + Index + "1";
                secondButton.Size = new Size(Attribute.WidthUnits == 0 ? width / 2 : Attribute.WidthUnits * Owner.GridColors, 2);
                secondButton.Text = "y";                
                if (Attribute.WidthUnits == 0)
                    secondButton.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;

                PropertyGrid.InitCommon(secondButton, PropertyInfo);

                // それぞれのボタンを登録する
                Owner.RaiseControlCreated(PropertyInfo, firstButton);
                Owner.RaiseControlCreated(PropertyInfo, secondButton);
            }
            catch
            {
                // throw them away if we got any exceptions
                firstButton.Dispose();
                secondButton.Dispose();
                // The half-built buttons are disposed before the exception is rethrown, so the
                // caller never receives controls it would have to clean up.
                throw;
            }
        }

        /// <summary>
        /// Called after initializing all views.
        /// </summary>
        public void EndInit(Control row)
        {
            // get the property value
            UpdateData();

            // and register the callbacks for button clicks
            firstButton.Click += OnFirstButtonClick;
            secondButton.Click += OnSecondButtonClick;
        }

        /// <summary>
        /// Return the height this view needs.
        /// </summary>
        public int CalcHeight()
        {
            // Both button heights are set here from the scaled ButtonHeight, so CalcHeight must
            // run before the buttons are shown at their final size.
            this.secondButton.Height = firstButton.Height = ImageScaler.ScaleIntW(ButtonHeight);

            // With indicators shown the spacing is applied above and below; otherwise only above,
            // plus one pixel.
            return Owner.ShowExpandIndicators
                ? firstButton.Height + Owner.RowSpacing * 2
                : firstButton.Height + Owner.RowSpacing + 1;
        }

        /// <summary>
        /// Update the buttons with the property value.
        /// </summary>
        public void UpdateData()
        {
            // The cast assumes a string property; a null value throws on the Split call below.
            var ptObj = (string)PropertyInfo.GetValue(Owner.SelectedObject);

            // Text with no ';' yields a one-element array, so both buttons fall through to show
            // the whole string; "a;b;c" shows "a" and "b" and ignores the rest.
            var ptObjAry = ptObj.Split(';');
            if (ptObjAry.Length >= 2)
            {
                firstButton.Text = ptObjAry[0];
                secondButton.Text = ptObjAry[1];
                return;
            }

            firstButton.Text = secondButton.Text = ptObj;
        }

        /// <summary>
        /// Called when someone clicks one of the buttons.
        /// </summary>
        void OnFirstButtonClick(object sender, EventArgs e) => Owner.RaiseControlRemoved(PropertyInfo, firstButton);
        /// <summary>
        /// A click raises ControlRemoved for the clicked button only; the other button is left as
        /// it is.
        /// </summary>
        void OnSecondButtonClick(object sender, EventArgs e) => Owner.RaiseControlRemoved(PropertyInfo, secondButton);
    }
}
