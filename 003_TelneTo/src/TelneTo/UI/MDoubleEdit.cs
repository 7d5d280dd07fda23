using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1Input;

namespace TelneTo.UI
{
    /// <summary>
    /// Number edit: shows its value with Digits decimals and keeps it between MinValue and MaxValue.
    /// A typed or stepped number inside the range is taken at once; one outside it is brought into
    /// the range on Enter or when the box is left.
    /// </summary>
    public class MDoubleEdit : C1DropDownControl
    {
        private double value;
        private int digits = 2;
        private double minValue = double.MinValue;
        private double maxValue = double.MaxValue;

        public MDoubleEdit()
        {
            VisibleButtons = DropDownControlButtonFlags.UpDown;
            DisplayFormat.FormatType = FormatTypeEnum.CustomFormat;
            EditFormat.FormatType = FormatTypeEnum.CustomFormat;
            SetFormat();
            Value = value;
        }

        public event EventHandler ValueChanged;

        public int Digits
        {
            get { return digits; }
            set { digits = value; SetFormat(); Value = this.value; }
        }

        public double MinValue
        {
            get { return minValue; }
            set { minValue = value; DoubleValue = this.value; }
        }

        public double MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; DoubleValue = this.value; }
        }

        public double DoubleValue
        {
            get { return value; }
            set
            {
                double clamped = Math.Min(Math.Max(value, minValue), maxValue);
                bool changed = clamped != this.value;
                this.value = clamped;
                if (!(double.TryParse(Text, out double shown) && shown == clamped))
                    Value = clamped;
                if (changed)
                    ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public float FloatValue
        {
            get { return (float)DoubleValue; }
            set { DoubleValue = value; }
        }

        private void SetFormat()
        {
            DisplayFormat.CustomFormat = EditFormat.CustomFormat = "F" + digits;
        }

        /// <summary>
        /// Brings the number in the box into the range; no number puts the last value back.
        /// </summary>
        private void TakeValue()
        {
            DoubleValue = Value is double typed ? typed : value;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (Value is double typed && typed >= minValue && typed <= maxValue && typed != value)
            {
                value = typed;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            TakeValue();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                TakeValue();
            base.OnKeyDown(e);
        }
    }
}
