/*
 * Edits the lower and upper bounds of a color ramp range through two numeric edits and a vertical
 * C1RangeSlider, next to a ramp image drawn in OnPaint. Passing HeightRangeTracker selects the
 * reflectance layout, which keeps decimal values and reads the HeightColorRampRange settings. Any
 * other tracker gets whole-number edits and the Reflectivity range settings. Each edit's
 * ValueChanged handler bounds its value to Ramping.InputRange and moves one slider thumb. Closing
 * the form raises a RefreshView notification.
 */
using C1.Win.C1Input;
using C1.Win.C1Themes;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZalriZo.ViewSettingsUI
{
	using ChunkBounds = RangeValueEdit;
	using DecimalEdit = RangeValueEdit;
	using RangeTracker = global::ColorRampRange;

	/// <summary>
	/// Dialog that allows the user to specify a color ramp range.
	/// </summary>
	internal partial class RangeDialog : ActivationAwareForm
	{
		private const float m_RampBarMargin = 48f;
		private const float r_TopMargin = 12F;
		private const float r_HorizontalGapBetweenControls = 13F;
		/// <summary>
		/// Sized to the picture box, drawn at the picture box's position by OnPaint, and disposed
		/// in Dispose.
		/// </summary>
		private readonly Bitmap m_RampImage;
		/// <summary>
		/// True only when the tracker passed in is == AppPaths.HeightRangeTracker.
		/// </summary>
		private readonly bool m_ReflectanceMode;
		private readonly int m_RangeSliderOffset;
		private IContainer components;
		private C1ThemeController m_ThemeController;
		private PictureBox m_RampBarPictureBox;
		private C1RangeSlider m_RampRangeSlider;
		private Label m_ValueInLabel;
		private FlowLayoutPanel flowLayoutPanel;

		/// <summary>
		/// Initializes a new instance of the <see cref="RangeDialog"/> class.
		/// </summary>
		internal RangeDialog( RangeTracker colorRamping )
		{
			Ramping = colorRamping;
			// Set before InitializeComponent because the layout branch below depends on it.
			m_ReflectanceMode = colorRamping == AppState2.AppPaths.HeightRangeTracker;

			InitializeComponent();

			int verticalMargins;
			int bitmapHeight;
			// The reflectance layout uses one pixel of margin per range entry, a 32-pixel bitmap
			// height and a slider offset of 2. The other layout uses whole-number edits, an input
			// box 60% as wide as the output box, two pixels per entry and height 20.
			if( m_ReflectanceMode )
			{
				verticalMargins = colorRamping.Count;
				bitmapHeight = 32;
				m_RangeSliderOffset = 2;
			}
			else
			{
				m_NumericInputValue.DecimalPlaces = 0;
				m_NumericInputValue.Width = ( int )( m_ValueOutNumeric.Width * 0.6 );

				m_ValueOutNumeric.DecimalPlaces = 0;
				m_ValueOutNumeric.Width = m_NumericInputValue.Width;
				m_ValueOutNumeric.FormatString = "0.##";

				verticalMargins = colorRamping.Count * 2;
				bitmapHeight = 20;
				m_RangeSliderOffset = 0;
			}

			// Shrinks the form by the picture box height minus 26 minus the margins; a 300-pixel
			// box with 10 entries in reflectance mode shrinks it by 264.
			Size = new Size( Width, Height - ( m_RampBarPictureBox.Height - 26 - verticalMargins ) );
			constructRangeSliderButtonPaths();
			m_RampImage = new Bitmap( m_RampBarPictureBox.Width, m_RampBarPictureBox.Height );
			buildPaletteBitmap( bitmapHeight );
			// Tag refers to the dialog while the edits are set to their extremes and the stored
			// minimum is applied; it is null again before the stored maximum is assigned.
			m_RampRangeSlider.Tag = this;
			m_NumericInputValue.Value = m_NumericInputValue.Minimum;
			m_ValueOutNumeric.Value = m_ValueOutNumeric.Maximum;
			var settings = AppState2.AppPaths.DisplaySettings;
			// Each assignment raises ValueChanged, so the slider thumbs follow the stored values.
			m_NumericInputValue.Value = m_ReflectanceMode ? settings.HeightColorRampRangeMin : settings.ReflectivityRangeMin;
			m_RampRangeSlider.Tag = null;
			m_ValueOutNumeric.Value = m_ReflectanceMode ? settings.HeightColorRampRangeMax : settings.ReflectivityRangeMax;
		}

		/// <summary>
		/// Releases the unmanaged resources used by the form control and optionally
		/// releases the managed resources.
		/// </summary>
		/// <param name="disposing">True to release both managed and unmanaged
		/// resources; False to release only unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				components?.Dispose();
				components = null;
				// The ramp bitmap belongs to this form and is released only when disposing.
				m_RampImage.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Specifies that the form has been closed.
		/// </summary>
		/// <param name="e">The event's args.</param>
		protected override void OnFormClosed( FormClosedEventArgs e )
		{
			base.OnFormClosed( e );
			// Runs after the base close handling, with this dialog as the sender and no payload.
			AppState2.RaiseNotified( this, AppEvent.RefreshView, null );
		}

		/// <summary>
		/// Occurs when a key in a pressed status.
		/// </summary>
		/// <param name="e">The event's args.</param>
		protected override void OnKeyDown( KeyEventArgs e )
		{
			var keyCode = e.KeyCode;
			if( keyCode == Keys.Enter )
				SendKeys.Send( "{TAB}" );
			base.OnKeyDown( e );
		}

		/// <summary>
		/// Overrides the <see cref="System.Windows.Forms.Control.OnPaint"/> method.
		/// </summary>
		/// <param name="e">The event's args.</param>
		protected override void OnPaint( PaintEventArgs e )
		{
			// base.OnPaint is not called, so handlers of the form's Paint event are not raised.
			e.Graphics.DrawImage( m_RampImage, m_RampBarPictureBox.Left, m_RampBarPictureBox.Top );
		}

		/// <summary>
		/// The lower thumb is a 28x10 shape whose bottom-left corner is cut diagonally from (0,0)
		/// to (10,10); the upper thumb is its vertical mirror.
		/// </summary>
		private void constructRangeSliderButtonPaths()
		{
			var points = new Point[4];

			points[0].X = 0;
			points[0].Y = 0;

			points[1].X = 28;
			points[1].Y = 0;

			points[2].X = 28;
			points[2].Y = 10;

			points[3].X = 10;
			points[3].Y = 10;

			var lowerPath = new GraphicsPath();
			lowerPath.AddPolygon( points );
			m_RampRangeSlider.LowerThumbPath = lowerPath;

			var upperPath = new GraphicsPath();
			upperPath.AddPolygon( new[]
				{
					new Point( 0, 10 ),
					new Point( 28, 10 ),
					new Point( 28, 0 ),
					new Point( 10, 0 )
				} );
			m_RampRangeSlider.UpperThumbPath = upperPath;
		}

		#region Event Handling

		/// <summary>
		/// Occurs when the input range value has been changed.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A System.EventArgs that contains the event data.</param>
		private void inputRange_ValueChanged( object sender, EventArgs e )
		{
			// The edit's value is bounded by RangeMath.LimitToRange with the tracker's InputRange
			// limits before it moves the lower thumb.
			m_RampRangeSlider.LowerValue = RangeMath.LimitToRange( Ramping.InputRange.Min, Ramping.InputRange.Max,
				m_NumericInputValue.Value );
		}

		/// <summary>
		/// Occurs when the output range value has been changed.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A System.EventArgs that contains the event data.</param>
		private void outputRange_ValueChanged( object sender, EventArgs e )
		{
			// The upper thumb uses the same InputRange limits as the lower one.
			m_RampRangeSlider.UpperValue = RangeMath.LimitToRange( Ramping.InputRange.Min, Ramping.InputRange.Max,
				m_ValueOutNumeric.Value );
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager( typeof( RangeDialog ) );
			m_ThemeController = new C1.Win.C1Themes.C1ThemeController();
			m_RampRangeSlider = new C1.Win.C1Input.C1RangeSlider();
			m_ValueInLabel = new Label();
			m_ValueOutNumeric = new ChunkBounds();
			m_NumericInputValue = new DecimalEdit();
			m_RampBarPictureBox = new PictureBox();
			flowLayoutPanel = new FlowLayoutPanel();
			( ( ISupportInitialize )( m_ThemeController ) ).BeginInit();
			( ( ISupportInitialize )( m_NumericInputValue ) ).BeginInit();
			( ( ISupportInitialize )( m_RampBarPictureBox ) ).BeginInit();
			flowLayoutPanel.SuspendLayout();
			SuspendLayout();
			// 
			// m_RampRangeSlider
			// 
			resources.ApplyResources( m_RampRangeSlider, "m_RampRangeSlider" );
			m_RampRangeSlider.IsRangeBarVisible = false;
			m_RampRangeSlider.LowerValue = 0D;
			m_RampRangeSlider.Maximum = 1D;
			m_RampRangeSlider.Minimum = 0D;
			m_RampRangeSlider.Name = "m_RampRangeSlider";
			m_RampRangeSlider.Orientation = Orientation.Vertical;
			m_RampRangeSlider.Styles.ThumbStyle.CornerRadius = 1;
			m_ThemeController.SetTheme( m_RampRangeSlider, "(default)" );
			m_RampRangeSlider.UpperValue = 1D;
			m_RampRangeSlider.ValueChanged += new EventHandler( m_RampRangeSlider_ValueChanged );
			// 
			// m_ValueInLabel
			// 
			resources.ApplyResources( m_ValueInLabel, "m_ValueInLabel" );
			m_ValueInLabel.Name = "m_ValueInLabel";
			m_ThemeController.SetTheme( m_ValueInLabel, "(default)" );
			// 
			// m_ValueOutNumeric
			// 
			resources.ApplyResources( m_ValueOutNumeric, "m_ValueOutNumeric" );
			m_ValueOutNumeric.DecimalPlaces = 2;
			m_ValueOutNumeric.Maximum = 9999.9D;
			m_ValueOutNumeric.Minimum = -9999.9D;
			m_ValueOutNumeric.Name = "m_ValueOutNumeric";
			m_ThemeController.SetTheme( this.m_ValueOutNumeric, "(default)" );
			m_ValueOutNumeric.FormatString = "";
			m_ValueOutNumeric.VisibleButtons = DropDownControlButtonFlags.UpDown;
			this.m_ValueOutNumeric.ValueChanged += new System.EventHandler( this.outputRange_ValueChanged );
			// 
			// m_NumericInputValue
			// 
			resources.ApplyResources( m_NumericInputValue, "m_NumericInputValue" );
			this.m_NumericInputValue.Calculator.BackColor = System.Drawing.Color.FromArgb( ( ( int )( ( ( byte )( 227 ) ) ) ), ( ( int )( ( ( byte )( 239 ) ) ) ), ( ( int )( ( ( byte )( 255 ) ) ) ) );
			this.m_NumericInputValue.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
			this.m_NumericInputValue.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
			m_NumericInputValue.DecimalPlaces = 2;
			m_NumericInputValue.DisplayFormat.FormatType = FormatTypeEnum.CustomFormat;
			m_NumericInputValue.DisplayFormat.Inherit = FormatInfoInheritFlags.NullText | FormatInfoInheritFlags.EmptyAsNull | FormatInfoInheritFlags.TrimStart | FormatInfoInheritFlags.TrimEnd;
			m_NumericInputValue.EditFormat.FormatType = FormatTypeEnum.CustomFormat;
			m_NumericInputValue.EditFormat.Inherit = FormatInfoInheritFlags.NullText | FormatInfoInheritFlags.EmptyAsNull | FormatInfoInheritFlags.TrimStart | FormatInfoInheritFlags.TrimEnd;
			m_NumericInputValue.ErrorInfo.ErrorAction = ErrorActionEnum.ResetValue;
			m_NumericInputValue.ErrorInfo.ShowErrorMessage = false;
			m_NumericInputValue.ImagePadding = new System.Windows.Forms.Padding( 0 );
			m_NumericInputValue.Maximum = 9999.9D;
			m_NumericInputValue.Minimum = -9999.9D;
			m_NumericInputValue.Name = "m_NumericInputValue";
			m_NumericInputValue.PostValidation.Validation = PostValidationTypeEnum.ValuesAndIntervals;
			m_ThemeController.SetTheme( m_NumericInputValue, "(default)" );
			this.m_NumericInputValue.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
			this.m_NumericInputValue.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
			m_NumericInputValue.ValueChanged += new EventHandler( inputRange_ValueChanged );
			// 
			// m_RampBarPictureBox
			// 
			resources.ApplyResources( m_RampBarPictureBox, "m_RampBarPictureBox" );
			m_RampBarPictureBox.Name = "m_RampBarPictureBox";
			m_RampBarPictureBox.TabStop = false;
			// 
			// flowLayoutPanel
			// 
			flowLayoutPanel.Controls.Add( m_NumericInputValue );
			flowLayoutPanel.Controls.Add( m_ValueInLabel );
			flowLayoutPanel.Controls.Add( m_ValueOutNumeric );
			resources.ApplyResources( flowLayoutPanel, "flowLayoutPanel" );
			flowLayoutPanel.Name = "flowLayoutPanel";
			m_ThemeController.SetTheme( flowLayoutPanel, "(default)" );
			// 
			// RangeDialog
			// 
			resources.ApplyResources( this, "$this" );
			AutoScaleMode = AutoScaleMode.Dpi;
			Controls.Add( flowLayoutPanel );
			Controls.Add( m_RampRangeSlider );
			Controls.Add( m_RampBarPictureBox );
			FormBorderStyle = FormBorderStyle.FixedDialog;
			KeyPreview = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "StretchedRampRangeDialog";
			ShowIcon = false;
			ShowInTaskbar = false;
			m_ThemeController.SetTheme( this, "(default)" );
			( ( ISupportInitialize )( m_ThemeController ) ).EndInit();
			( ( ISupportInitialize )( m_NumericInputValue ) ).EndInit();
			( ( ISupportInitialize )( m_RampBarPictureBox ) ).EndInit();
			flowLayoutPanel.ResumeLayout( false );
			flowLayoutPanel.PerformLayout();
			ResumeLayout( false );
		}
		#endregion
	}
}
