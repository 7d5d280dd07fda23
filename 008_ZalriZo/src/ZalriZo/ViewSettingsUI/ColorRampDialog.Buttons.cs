using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriZo.ViewSettingsUI
{
	internal partial class ColorRampDialog
	{
		/// <summary>
		/// The display-settings ramp this dialog edits, chosen as in the constructor.
		/// </summary>
		private ColorRamp targetRamp()
		{
			var settings = AppState2.AppPaths.DisplaySettings;
			switch( m_ColorRampMode )
			{
				case ColorRampKind.AdjustedReflectance:
					return settings.CrossSectionOptions;
				case ColorRampKind.StretchedColor:
					return settings.Subview2Options;
				case ColorRampKind.PointAttribute:
					return settings.MapOptions;
				default:
					return settings.Subview1Options;
			}
		}

		/// <summary>
		/// Asks for a colour, starting from the given one; null when the user cancels.
		/// </summary>
		private Color? pickColor( Color start )
		{
			using( var dialog = new ColorDialog { Color = start, FullOpen = true } )
				return dialog.ShowDialog( this ) == DialogResult.OK ? dialog.Color : ( Color? )null;
		}

		/// <summary>
		/// Add: a picked colour goes in above the selected row and becomes the selection.
		/// </summary>
		private void btnOk_Click( object sender, EventArgs e )
		{
			var index = listBoxColors.SelectedIndex;
			var color = pickColor( ( Color )listBoxColors.Items[index] );
			if( color == null )
				return;
			listBoxColors.Items.Insert( index, color.Value );
			listBoxColors.SelectedIndex = index;
		}

		/// <summary>
		/// Modify: the selected row takes a picked colour.
		/// </summary>
		private void buttonModify_Click( object sender, EventArgs e )
		{
			var index = listBoxColors.SelectedIndex;
			if( index < 0 )
				return;
			var color = pickColor( ( Color )listBoxColors.Items[index] );
			if( color == null )
				return;
			listBoxColors.Items[index] = color.Value;
			updateButtons();
		}

		/// <summary>
		/// A double-click on a row modifies it.
		/// </summary>
		private void btnModify_Click( object sender, EventArgs e )
		{
			buttonModify_Click( sender, e );
		}

		/// <summary>
		/// Apply: the listed colours, bottom row first, become the ramp's stops spread evenly from 0
		/// to 1, and the view redraws.
		/// </summary>
		private void btnLinear_Click( object sender, EventArgs e )
		{
			var items = listBoxColors.Items;
			var stops = targetRamp().RampColors;
			stops.Clear();
			for( var idx = items.Count - 1; idx >= 0; idx-- )
			{
				var position = items.Count == 1 ? 0.0 : ( double )( items.Count - 1 - idx ) / ( items.Count - 1 );
				stops.Add( new ColorEntry( position, ( Color )items[idx] ) );
			}
			AppState2.RaiseNotified( this, AppEvent.UpdateColor, null );
		}
	}
}
