using System;
using System.Drawing;

namespace ZalriZo.ViewSettingsUI
{
	internal partial class RangeDialog
	{
		private RangeValueEdit m_NumericInputValue;
		private RangeValueEdit m_ValueOutNumeric;

		/// <summary>
		/// The ramp and value range the dialog works on.
		/// </summary>
		internal ColorRampRange Ramping { get; private set; }

		/// <summary>
		/// The thumbs moved: their places in the input range become the ramp's low and high values,
		/// shown in the boxes (rounded to their decimals) and written to the display settings.
		/// While the constructor loads the stored values (Tag set) nothing is written.
		/// </summary>
		private void m_RampRangeSlider_ValueChanged( object sender, EventArgs e )
		{
			if( m_RampRangeSlider.Tag != null )
				return;
			var span = Ramping.InputRange.Max - Ramping.InputRange.Min;
			var low = Math.Round( Ramping.InputRange.Min + m_RampRangeSlider.LowerValue * span, m_NumericInputValue.DecimalPlaces );
			var high = Math.Round( Ramping.InputRange.Min + m_RampRangeSlider.UpperValue * span, m_ValueOutNumeric.DecimalPlaces );
			m_NumericInputValue.Value = low;
			m_ValueOutNumeric.Value = high;
			var settings = AppState2.AppPaths.DisplaySettings;
			if( m_ReflectanceMode )
			{
				settings.HeightColorRampRangeMin = low;
				settings.HeightColorRampRangeMax = high;
			}
			else
			{
				settings.ReflectivityRangeMin = ( float )low;
				settings.ReflectivityRangeMax = ( float )high;
			}
		}

		/// <summary>
		/// Draws the ramp as a vertical bar of the given width at the left of the ramp image, its
		/// first colour at the bottom and its last at the top, blending between the stops.
		/// </summary>
		private void buildPaletteBitmap( int barWidth )
		{
			var stops = Ramping.Ramp.RampColors;
			using( var g = Graphics.FromImage( m_RampImage ) )
			{
				g.Clear( BackColor );
				var height = m_RampImage.Height;
				for( var y = 0; y < height; y++ )
				{
					var t = height == 1 ? 0.0 : 1.0 - ( double )y / ( height - 1 );
					using( var pen = new Pen( colorAt( stops, t ) ) )
						g.DrawLine( pen, 0, y, Math.Min( barWidth, m_RampImage.Width ) - 1, y );
				}
			}
			m_RampBarPictureBox.Image = m_RampImage;
		}

		private static Color colorAt( System.Collections.Generic.IList<ColorEntry> stops, double t )
		{
			if( stops.Count == 0 )
				return Color.Empty;
			if( t <= stops[0].Position )
				return stops[0].Color.ToColor();
			for( var i = 1; i < stops.Count; i++ )
			{
				if( t <= stops[i].Position )
				{
					var a = stops[i - 1];
					var b = stops[i];
					var f = b.Position > a.Position ? ( t - a.Position ) / ( b.Position - a.Position ) : 1.0;
					return Color.FromArgb(
						( int )Math.Round( a.Color.RedValue + f * ( b.Color.RedValue - a.Color.RedValue ) ),
						( int )Math.Round( a.Color.GreenValue + f * ( b.Color.GreenValue - a.Color.GreenValue ) ),
						( int )Math.Round( a.Color.BlueValue + f * ( b.Color.BlueValue - a.Color.BlueValue ) ) );
				}
			}
			return stops[stops.Count - 1].Color.ToColor();
		}
	}
}
