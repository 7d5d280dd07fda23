using System;

namespace TelneTo.UI
{
    /// <summary>
    /// Whole-number edit: an <see cref="MDoubleEdit"/> without decimals.
    /// </summary>
    public class MIntEdit : MDoubleEdit
    {
        public MIntEdit()
        {
            Digits = 0;
        }

        public int IntValue
        {
            get { return (int)Math.Round(DoubleValue); }
            set { DoubleValue = value; }
        }
    }
}
