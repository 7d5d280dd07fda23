/*
 * Opens a modal RangeDialog for AppPaths.HeightRangeTracker when the property is edited, and
 * always returns the incoming value unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Security.Permissions;

namespace ZalriZo.ViewSettingsUI
{
	[PermissionSet( SecurityAction.Demand, Name = "FullTrust" )]
	public class ColorRampRangeEditor : UITypeEditor
	{
		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			using( var dialog = new RangeDialog( AppState2.AppPaths.HeightRangeTracker ) )
				dialog.ShowDialog();
				
			return value;
		}

		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context ) => UITypeEditorEditStyle.Modal;
	}
}
