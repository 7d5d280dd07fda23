/*
 * Property-grid editor for color ramp properties, chosen by the property's display name. EditValue
 * opens a modal ColorRampDialog for the matching ColorRampKind and returns the value it was given.
 * PaintValue draws the matching ramp from DisplaySettings as equal-width color strips inside the
 * preview box.
 */
using ZalriZo.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using C1.Win.C1Themes;

namespace ZalriZo.ViewSettingsUI
{
    [PermissionSet( SecurityAction.Demand, Name = "FullTrust" )]
    public class ColorRampEditor : UITypeEditor
    {
        public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
        {
            // ColorRampType maps to DisplayColor, StretchedReflectance to StretchedColor and
            // AdjustedReflectance to AdjustedReflectance; any other display name falls back to
            // PointAttribute.
            var mode = context.PropertyDescriptor.DisplayName == Resources.ColorRampType
                ? ColorRampKind.DisplayColor
                : context.PropertyDescriptor.DisplayName == Resources.StretchedReflectance
                    ? ColorRampKind.StretchedColor
                    : context.PropertyDescriptor.DisplayName == Resources.AdjustedReflectance
                        ? ColorRampKind.AdjustedReflectance
                        : ColorRampKind.PointAttribute;
            using( var dialog = new ColorRampDialog( mode ) )
            {
                dialog.ShowDialog();
                // The incoming value is returned whatever the dialog result is.
                return value;
            }
        }

        public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context ) =>
            UITypeEditorEditStyle.Modal;

        public override bool GetPaintValueSupported( ITypeDescriptorContext context ) => true;

        public override void PaintValue( PaintValueEventArgs e )
        {
            // The same display names choose the options object, in the same order the dialog uses
            // for its kinds.
            var ramp = e.Context.PropertyDescriptor.DisplayName == Resources.ColorRampType
                ? AppState2.AppPaths.DisplaySettings.Subview1Options
                : e.Context.PropertyDescriptor.DisplayName == Resources.StretchedReflectance
                    ? AppState2.AppPaths.DisplaySettings.Subview2Options
                    : e.Context.PropertyDescriptor.DisplayName == Resources.AdjustedReflectance
                        ? AppState2.AppPaths.DisplaySettings.CrossSectionOptions
                        : AppState2.AppPaths.DisplaySettings.MapOptions;
            var rampBounds = e.Bounds;
            // Each color gets an equal share of the width; a 100-pixel box with 4 colors gives
            // 25-pixel strips.
            var colorWidth = rampBounds.Width / ( float )ramp.RampColors.Count;
            // Drawing starts at the right edge, so the first ramp color fills 75–100 and later
            // colors move left.
            float each = rampBounds.Right;
            foreach( var myRampColor in ramp.RampColors )
            {
                using( var brush = new SolidBrush( myRampColor.Color.ToColor() ) )
                    e.Graphics.FillRectangle( brush, each - colorWidth, rampBounds.Y, colorWidth, rampBounds.Height );

                each -= colorWidth;
            }
        }
    }
}
