/*
 * Property-grid editor for the reflectivity range: it shows a warning when the reflectivity
 * tracker has one entry or none, and otherwise opens a modal RangeDialog.
 */
using System;
using System.ComponentModel;
using ZalriZo.Properties;
using System.Drawing.Design;
using System.Security.Permissions;

namespace ZalriZo.ViewSettingsUI
{
    [PermissionSet( SecurityAction.Demand, Name = "FullTrust" )]
    public class ReflectivityRangeEditor : UITypeEditor
    {
        public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
        {
            // A count of 0 or 1 gives the SingleRampRangeWarning message, and no dialog opens.
            if( AppState2.AppPaths.ReflectivityRangeTracker.Count <= 1 )
                MessageHelper.Warning( new[] { Resources.SingleRampRangeWarning } );
            else
                using( var dialog = new RangeDialog( AppState2.AppPaths.ReflectivityRangeTracker ) )
                    dialog.ShowDialog();

            // Returned unchanged on both paths.
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context ) =>
            UITypeEditorEditStyle.Modal;
    }
}
