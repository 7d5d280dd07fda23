/*
 * Shows the colors of one display-settings ramp as owner-drawn swatches and lets the user reorder
 * or remove them. The constructor picks one of four RampColors lists by ColorRampKind and copies
 * it into the list box as opaque System.Drawing.Color items, with the last entry at the top. Every
 * selection change, and every Up or Down swap, runs updateButtons, which enables each button from
 * the selected index and the item count. ThemeChanged supplies the highlight color that DrawItem
 * paints behind the selected swatch.
 */
using ZalriZo.Properties;
using C1.Win.C1Input;
using C1.Win.C1Themes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalriZo.ViewSettingsUI
{
	/// <summary>
	/// Provides methods to modify a color ramp.
	/// </summary>
	internal partial class ColorRampDialog : ActivationAwareForm, IC1ThemeControl
	{
		/// <summary>
		/// Item limit used by updateButtons; once the list holds 32 colors, the Modify and OK
		/// buttons are disabled.
		/// </summary>
		private const int r_MaxCount = 32;
		private readonly ColorRampKind m_ColorRampMode;
		/// <summary>
		/// Holds the default Color value until ThemeChanged receives a non-null theme.
		/// </summary>
		private Color m_HighlightColor;
		private IContainer components;
		private C1ThemeController themeController1;
		private C1Button btnDown;
		private C1Button btnUp;
		private C1Button btnRemove;
		private C1Button btnModify;
		private C1Button btnStraight;
		private C1Button btnLinear;
		private C1Button butCancel;
		private C1Button butOk;
		private ListBox listBoxColors;

		/// <summary>
		/// Initializes a new instance of the <see cref="ColorRampDialog"/> class.
		/// </summary>
		internal ColorRampDialog( ColorRampKind colorRampMode )
		{
			m_ColorRampMode = colorRampMode;
			InitializeComponent();
			// Swatch rows take the Cancel button's height, so each color chip lines up with the
			// buttons beside the list.
			listBoxColors.ItemHeight = butCancel.Height;

			IList<ColorEntry> source;
			// AdjustedReflectance reads CrossSectionOptions, StretchedColor reads Subview2Options
			// and PointAttribute reads MapOptions; every other kind, DisplayColor included, falls
			// through to Subview1Options.
			switch( colorRampMode )
			{
				case ColorRampKind.AdjustedReflectance:
					source = AppState2.AppPaths.DisplaySettings.CrossSectionOptions.RampColors.ToList();
					break;

				case ColorRampKind.StretchedColor:
					source = AppState2.AppPaths.DisplaySettings.Subview2Options.RampColors.ToList();
					break;

				case ColorRampKind.PointAttribute:
					source = AppState2.AppPaths.DisplaySettings.MapOptions.RampColors.ToList();
					break;
				default:
					source = AppState2.AppPaths.DisplaySettings.Subview1Options.RampColors.ToList();
					break;
			}

			// Walks the list backwards, so the source [A, B, C] shows as C, B, A. Only the red,
			// green and blue values are copied, so each item gets full alpha.
			for( var idx = source.Count - 1; idx >= 0; idx-- )
			{
				var myColorInfo = source[idx].Color;
				listBoxColors.Items.Add( System.Drawing.Color.FromArgb( myColorInfo.RedValue,
					myColorInfo.GreenValue, myColorInfo.BlueValue ) );
			}

			// Raises SelectedIndexChanged, which sets the first button states. The source must
			// hold at least one color, because ListBox throws ArgumentOutOfRangeException for
			// index 0 on an empty list.
			listBoxColors.SelectedIndex = 0;
		}

		/// <summary>
		/// Event handler allowing to be notified when the current theme has been changed.
		/// </summary>
		/// <param name="theme">Specifies the new value of the Theme property.</param>
		public void ThemeChanged( object theme )
		{
			if( theme == null )
				return;
			var props = theme as C1Theme;
			// Keeps the theme's selected-item color so DrawItem can paint it behind the selected
			// swatch.
			m_HighlightColor = props.GetColor( "ListBox.Item:Selected:Color" );
		}

		/// <summary>
		/// Raises the System.Windows.Forms.Control.DrawItem event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A System.Windows.Forms.DrawItemEventArgs that contains the event data.</param>
		private void listBoxColors_DrawItem( object sender, DrawItemEventArgs e )
		{
			// Fill the background
			using( var brush =
				new SolidBrush( e.State.HasFlag( DrawItemState.Selected ) ? m_HighlightColor : BackColor ) )
			{
				e.Graphics.FillRectangle( brush, e.Bounds );
			}

			// Fill the color chip
			var items = this.listBoxColors.Items;
			// The chip is inset by 2 pixels on every side, so the background (the highlight when
			// selected) shows as a frame; a 100x24 row gets a 96x20 chip.
			using( var brush = new SolidBrush( ( Color )items[e.Index] ) )
			{
				var rect = e.Bounds;
				rect.Inflate( -2, -2 );
				e.Graphics.FillRectangle( brush, rect );
			}
		}

		/// <summary>
		/// Raises the System.Windows.Forms.ListBox.SelectedIndexChanged event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A System.EventArgs that contains the event data.</param>
		private void listBoxColors_SelectedIndexChanged( object sender, EventArgs e )
		{
			updateButtons();
		}

		/// <summary>
		/// Occurs when the Remove button is clicked.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A System.EventArgs that contains the event data.</param>
		private void buttonRemove_Click( object sender, EventArgs e )
		{
			var items = listBoxColors.Items;
			var selectedIndex = listBoxColors.SelectedIndex;
			// Remove is disabled by updateButtons whenever only one color is left, so this can
			// never empty the list.
			items.RemoveAt( selectedIndex );
			butCancel.Enabled = true;
			btnLinear.Enabled = true;
		}

		/// <summary>
		/// Occurs when the Up button is clicked.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A System.EventArgs that contains the event data.</param>
		private void buttonUp_Click( object sender, EventArgs e )
		{
			var index = listBoxColors.SelectedIndex;
			// Up is enabled only when the index is at least 1, so index - 1 is never negative.
			moveColorInfo( index - 1 );
		}

		/// <summary>
		/// Occurs when the Down button is clicked.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A System.EventArgs that contains the event data.</param>
		private void buttonDown_Click( object sender, EventArgs e )
		{
			var index = listBoxColors.SelectedIndex;
			// Down is enabled only below the last row, so index + 1 stays inside the list.
			moveColorInfo( index + 1 );
		}

		/// <summary>
		/// Swaps the selected color with the one at otherIndex, and the selection moves with the
		/// color. With [A, B, C, D] and C selected, Up gives [A, C, B, D] with index 1 selected.
		/// </summary>
		private void moveColorInfo( int otherIndex )
		{
			var thisImte = ( Color ) listBoxColors.SelectedItem;
			var thatIten = ( Color ) listBoxColors.Items[otherIndex];

			listBoxColors.Items[listBoxColors.SelectedIndex] = thatIten;
			listBoxColors.Items[otherIndex] = thisImte;
			listBoxColors.SelectedIndex = otherIndex;

			updateButtons();
		}

		private void updateButtons()
		{
			var index = listBoxColors.SelectedIndex;
			// canAdd needs a selection and fewer than 32 items; with 32 items and index 0, Down
			// and Remove stay enabled but Modify and OK turn off.
			var canAdd = index >= 0 && listBoxColors.Items.Count < r_MaxCount;

			btnDown.Enabled = index >= 0 && index < listBoxColors.Items.Count - 1;
			btnUp.Enabled = index >= 1;
			btnRemove.Enabled = index >= 0 && listBoxColors.Items.Count > 1;
			btnModify.Enabled = canAdd;
			butOk.Enabled = canAdd;
			butCancel.Enabled = true;
			btnLinear.Enabled = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// butCancel carries DialogResult.OK and is the AcceptButton, while btnStraight carries
		/// DialogResult.Cancel and is the CancelButton. Double-clicking the list runs
		/// btnModify_Click.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager( typeof( ColorRampDialog ) );
			themeController1 = new C1.Win.C1Themes.C1ThemeController();
			btnDown = new C1.Win.C1Input.C1Button();
			btnUp = new C1.Win.C1Input.C1Button();
			btnRemove = new C1.Win.C1Input.C1Button();
			btnModify = new C1.Win.C1Input.C1Button();
			btnStraight = new C1.Win.C1Input.C1Button();
			btnLinear = new C1.Win.C1Input.C1Button();
			butCancel = new C1.Win.C1Input.C1Button();
			butOk = new C1.Win.C1Input.C1Button();
			listBoxColors = new ListBox();
			( ( System.ComponentModel.ISupportInitialize )( themeController1 ) ).BeginInit();
			( ( System.ComponentModel.ISupportInitialize )( btnDown ) ).BeginInit();
			( ( System.ComponentModel.ISupportInitialize )( btnUp ) ).BeginInit();
			( ( System.ComponentModel.ISupportInitialize )( btnRemove ) ).BeginInit();
			( ( System.ComponentModel.ISupportInitialize )( btnModify ) ).BeginInit();
			( ( System.ComponentModel.ISupportInitialize )( btnStraight ) ).BeginInit();
			( ( System.ComponentModel.ISupportInitialize )( btnLinear ) ).BeginInit();
			( ( System.ComponentModel.ISupportInitialize )( butCancel ) ).BeginInit();
			( ( System.ComponentModel.ISupportInitialize )( butOk ) ).BeginInit();
			SuspendLayout();
			// 
			// btnDown
			// 
			resources.ApplyResources( btnDown, "btnDown" );
			btnDown.Name = "btnDown";
			themeController1.SetTheme( btnDown, "(default)" );
			btnDown.UseVisualStyleBackColor = true;
			btnDown.Click += new EventHandler( buttonDown_Click );
			// 
			// btnUp
			// 
			resources.ApplyResources( btnUp, "btnUp" );
			btnUp.Name = "btnUp";
			themeController1.SetTheme( btnUp, "(default)" );
			btnUp.UseVisualStyleBackColor = true;
			btnUp.Click += new EventHandler( buttonUp_Click );
			// 
			// btnRemove
			// 
			resources.ApplyResources( btnRemove, "btnRemove" );
			btnRemove.Name = "btnRemove";
			themeController1.SetTheme( btnRemove, "(default)" );
			btnRemove.UseVisualStyleBackColor = true;
			btnRemove.Click += new EventHandler( buttonRemove_Click );
			// 
			// btnModify
			// 
			resources.ApplyResources( btnModify, "btnModify" );
			btnModify.Name = "btnModify";
			themeController1.SetTheme( btnModify, "(default)" );
			btnModify.UseVisualStyleBackColor = true;
			btnModify.Click += new EventHandler( buttonModify_Click );
			// 
			// btnStraight
			// 
			resources.ApplyResources( btnStraight, "btnStraight" );
			btnStraight.DialogResult = DialogResult.Cancel;
			btnStraight.Name = "btnStraight";
			themeController1.SetTheme( btnStraight, "(default)" );
			btnStraight.UseVisualStyleBackColor = true;
			// 
			// btnLinear
			// 
			resources.ApplyResources( btnLinear, "btnLinear" );
			btnLinear.Name = "btnLinear";
			themeController1.SetTheme( btnLinear, "(default)" );
			btnLinear.UseVisualStyleBackColor = true;
			btnLinear.Click += new EventHandler( btnLinear_Click );
			// 
			// butCancel
			// 
			resources.ApplyResources( butCancel, "butCancel" );
			butCancel.DialogResult = DialogResult.OK;
			butCancel.Name = "butCancel";
			themeController1.SetTheme( butCancel, "(default)" );
			butCancel.UseVisualStyleBackColor = true;
			butCancel.Click += new EventHandler( butCancel_Click );
			// 
			// butOk
			// 
			resources.ApplyResources( butOk, "butOk" );
			butOk.Name = "butOk";
			themeController1.SetTheme( butOk, "(default)" );
			butOk.UseVisualStyleBackColor = true;
			butOk.Click += new EventHandler( btnOk_Click );
			// 
			// listBoxColors
			// 
			resources.ApplyResources( listBoxColors, "listBoxColors" );
			listBoxColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			listBoxColors.FormattingEnabled = true;
			listBoxColors.Name = "listBoxColors";
			themeController1.SetTheme( listBoxColors, "(default)" );
			listBoxColors.DrawItem += new DrawItemEventHandler( listBoxColors_DrawItem );
			listBoxColors.SelectedIndexChanged += new EventHandler( listBoxColors_SelectedIndexChanged );
			listBoxColors.DoubleClick += new EventHandler( btnModify_Click );
			// 
			// ColorRampDialog
			// 
			AcceptButton = butCancel;
			resources.ApplyResources( this, "$this" );
			AutoScaleMode = AutoScaleMode.Dpi;
			CancelButton = btnStraight;
			Controls.Add( listBoxColors );
			Controls.Add( butOk );
			Controls.Add( btnDown );
			Controls.Add( btnUp );
			Controls.Add( btnRemove );
			Controls.Add( btnModify );
			Controls.Add( btnStraight );
			Controls.Add( btnLinear );
			Controls.Add( butCancel );
			FormBorderStyle = FormBorderStyle.FixedDialog;
			KeyPreview = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ColorRampDialog";
			ShowIcon = false;
			ShowInTaskbar = false;
			themeController1.SetTheme( this, "(default)" );
			( ( System.ComponentModel.ISupportInitialize )( themeController1 ) ).EndInit();
			( ( System.ComponentModel.ISupportInitialize )( btnDown ) ).EndInit();
			( ( System.ComponentModel.ISupportInitialize )( btnUp ) ).EndInit();
			( ( System.ComponentModel.ISupportInitialize )( btnRemove ) ).EndInit();
			( ( System.ComponentModel.ISupportInitialize )( btnModify ) ).EndInit();
			( ( System.ComponentModel.ISupportInitialize )( btnStraight ) ).EndInit();
			( ( System.ComponentModel.ISupportInitialize )( btnLinear ) ).EndInit();
			( ( System.ComponentModel.ISupportInitialize )( butCancel ) ).EndInit();
			( ( System.ComponentModel.ISupportInitialize )( butOk ) ).EndInit();
			ResumeLayout( false );
		}

		#endregion

		private void butCancel_Click( object sender, EventArgs e )
		{
			// Runs the btnLinear handler; because butCancel carries DialogResult.OK, the form then
			// closes with OK.
			btnLinear_Click( sender, e );
		}
	}
}
