using System.Windows.Forms;
using System.ComponentModel;

using C1.Win.C1Input;
using C1.Win.C1Themes;

public partial class NumericTextBox:C1TextBox,IC1ThemeControl
{
   private int _decimals;
   private double _value;

   #region Constructor
 public NumericTextBox():base()
 {
 // Three decimal places by default, matching the DefaultValue on DecimalPlaces.
 _decimals = 3;
 }
 #endregion

   #region Properties
 [Category("Appearance"), DefaultValue(0.0)]
 public double Value
   {
    get { return _value; }
    set
   {
      _value=value;
      // Setting Value or DecimalPlaces refreshes the displayed text.
      UpdateText();
    }
  }

 [Category("Data")]
 public string FormattedText
 {
    get
    {
      return this.Text;
    } 
 }
 
 [Category("Format"), DefaultValue(3)]
 public int DecimalPlaces
 {
   get { return _decimals; }
   set
   {
     _decimals=value;
     UpdateText();
   }
 }
 #endregion

    public void ThemeChanged(object theme)
        {
            base.ThemeChanged(theme);

            // reset colors so that they can be calculated by the new theme
            this.NegativeForeColor = this.ForeColor;
        }

 protected override void BeginInit()
    {
        base.BeginInit ();
        // set in BeginInit to avoid default value serialization
        // align number to the right by default
        this.TextAlign=HorizontalAlignment.Right;

        // The displayed text is kept apart from the bound value, so it can be formatted on its
        // own.
        this.TextDetached=true;
    }


}
