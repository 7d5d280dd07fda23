/*
 * After the drop-down closes, focus is requested through BeginInvoke, so it runs once the close
 * handling has finished.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using C1.Win.C1Input;

public class FocusComboBox : C1ComboBox
{
	protected override void OnDropDownClosed(DropDownClosedEventArgs e)
	{
		base.OnDropDownClosed(e);
		((Control)this).BeginInvoke((Delegate)new Func<bool>(((Control)this).Focus));
	}
}
