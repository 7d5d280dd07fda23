/*
 * Property-grid editor that reports a modal edit style and claims value-painting support, while
 * EditValue and PaintValue keep the UITypeEditor base behavior; callers must hold full trust.
 */
using System.Drawing.Design;
using System.Windows.Forms;

namespace ZalriZo.ViewSettingsUI
{
	[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
	public class CheckBoxEditor : UITypeEditor
	{
		#region UITypeEditor Methods
		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			return true;
		}
		#endregion
	}
}
