/*
 * Maps a range slider's normalized positions, from 0 to 1, onto times between the first and last
 * point in the loaded data, and labels both ends with formatted times. Moving a thumb sends the
 * new start, end or gap to the tracker, and notifications together with the tracker's
 * OnCheckAdjustment event push ranges back into the slider. A non-null Tag on the slider marks
 * values being set from code, so the change handlers ignore them. Which thumb the user holds is
 * read by reflection from a private field of the slider.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using MathHelper = TextFormatter;

#pragma warning disable 0067

internal class RangeSliderPanel : UserControl
{
    /// <summary>
    /// Taken from AppState2.Tracker when the panel is built; if it is null, the panel subscribes to
    /// nothing.
    /// </summary>
    private readonly AppState _navigator;
    /// <summary>
    /// Looked up once in the constructor and read on every slider change through
    /// UpperSliderSelected.
    /// </summary>
    private readonly FieldInfo m_UpperSliderSelected;
    #region Components

    private IContainer components = null;
    private Label labelEnd;

    private Label labelStart;
    private C1.Win.C1Input.C1RangeSlider c1RangeSliderFilter;
    private C1.Win.C1Themes.C1ThemeController c1ThemeController1;
    #endregion

    public RangeSliderPanel()
    {
        _navigator = AppState2.Tracker;
        InitializeComponent();
        InitializeUpperLowerSliderPath();
        m_UpperSliderSelected = c1RangeSliderFilter.GetType()
            .GetField(@"m_hasBeenUpperSliderSelected", BindingFlags.Instance | BindingFlags.NonPublic);

        if (_navigator == null)
        {
            return;
        }

        AppState2.Notified += HandleMessage;
        _navigator.OnCheckAdjustment += DatabaseReady;
    }

    #region Private Methods

    /// <summary>
    /// Both properties turn the slider's fraction back into a time value through LowValue.
    /// </summary>
    private long LowerValue
    {
        get { return LowValue(c1RangeSliderFilter.LowerValue); }
    }

    private long UpperValue
    {
        get { return LowValue(c1RangeSliderFilter.UpperValue); }
    }

    private bool UpperSliderSelected
    {
        get { return (bool) m_UpperSliderSelected.GetValue(c1RangeSliderFilter); }
    }

    #endregion

    #region Public Methods
    /// <summary>
    /// Background color comes from the theme's "Form" entry and label text color from
    /// "Stream2Color"; a null theme leaves the colors unchanged.
    /// </summary>
    public void ThemeChanged(object theme)
    {
        if (theme == null)
        {
            return;
        }

        var themeChange = theme as C1.Win.C1Themes.C1Theme;

        var backgroundColor = themeChange.GetColor("Form");
        BackColor = backgroundColor;
        labelEnd.BackColor = backgroundColor;
        labelStart.BackColor = backgroundColor;

        var fontColor = themeChange.GetColor("Stream2Color");
        labelEnd.ForeColor = fontColor;
        labelStart.ForeColor = fontColor;
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// DataReset shows the full sample range, Displayed enables the slider and shows the selected
    /// range, and DataCleared disables the slider.
    /// </summary>
    private void HandleMessage(object sender, ValueChangedEventArgs m)
    {
        switch (m.Source)
        {
            case AppEvent.DataReset:
                ResetTrackBar();
                break;
            case AppEvent.Displayed:
                c1RangeSliderFilter.Enabled = true;
                SetTrackBarValues(_navigator.m_SelectedData);
                break;
            case AppEvent.DataCleared:
                c1RangeSliderFilter.Enabled = false;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only a true NewValue refreshes the slider from the selected range.
    /// </summary>
    private void DatabaseReady(object sender, DataEventArgs<bool> e)
    {
        if (e.NewValue)
        {
            SetTrackBarValues(_navigator.m_SelectedData);
        }
    }

    /// <summary>
    /// A lower-value change is ignored while the values are being set from code or while the upper
    /// thumb is held.
    /// </summary>
    private void LowerSliderChanged(object sender, EventArgs e)
    {
        object oTag = c1RangeSliderFilter.Tag;
        if (oTag != null)
        {
            return;
        }

        if (UpperSliderSelected)
        {
            return;
        }

        _navigator.SetRangeStart(LowerValue);
    }

    /// <summary>
    /// When the upper thumb is not held, only the range end is sent. While it is held, both current
    /// values go to FillAdjustmentGap.
    /// </summary>
    private void UpperSliderChanged(object sender, EventArgs e)
    {
        object oTag = c1RangeSliderFilter.Tag;
        if (oTag != null)
        {
            return;
        }

        if (!UpperSliderSelected)
        {
            _navigator.SetRangeEnd(UpperValue);
            return;
        }

        _navigator.FillAdjustmentGap(LowerValue, UpperValue);
    }

    private void ResetTrackBar()
    {
        SetTrackBarValues(_navigator.m_SampleData);
    }

    /// <summary>
    /// The lower thumb is flat on the left and pointed at x 14; the upper thumb mirrors it. Both
    /// shapes are 28 units high.
    /// </summary>
    private void InitializeUpperLowerSliderPath()
    {
        GraphicsPath upperThumbPath = new GraphicsPath();
        Point[] points = {
                            new Point(0, 0),
                            new Point( 8, 0),
                            new Point(14, 14),
                            new Point( 8, 28),
                            new Point(0, 28),
                         };

        upperThumbPath.AddPolygon(points);
        c1RangeSliderFilter.LowerThumbPath = upperThumbPath;

        upperThumbPath = new GraphicsPath();
        upperThumbPath.AddPolygon(points = new Point[]{
                                                        new Point(14,  0),
                                                        new Point( 6,  0),
                                                        new Point( 0, 14),
                                                        new Point( 6, 28),
                                                        new Point(14, 28),
                                                      });
        c1RangeSliderFilter.UpperThumbPath = upperThumbPath;
    }

    private void SetTrackBarValues(SegmentRange ui)
    {
        // The guard is set before any value changes so the handlers skip the values written below,
        // and it is cleared on both return paths.
        c1RangeSliderFilter.Tag = c1RangeSliderFilter;
        c1RangeSliderFilter.LowerValue = 0.0;
        c1RangeSliderFilter.UpperValue = 1.0;
        // A null range leaves the slider spanning 0 to 1 and empties both labels.
        if (ui == null)
        {
            c1RangeSliderFilter.Tag = null;
            c1RangeSliderFilter.Update();
            labelStart.Text = string.Empty;
            labelEnd.Text = string.Empty;
            return;
        }

        c1RangeSliderFilter.LowerValue = NormalizedValue(ui.StartTicks);
        c1RangeSliderFilter.UpperValue = NormalizedValue(ui.EndTicks);
        c1RangeSliderFilter.Tag = null;
        c1RangeSliderFilter.Update();
        labelStart.Text = FileTimeHelper.FormatFileTimeCustom(ui.StartTicks);
        labelEnd.Text = FileTimeHelper.FormatFileTimeCustom(ui.EndTicks);
    }

    /// <summary>
    /// Converts a time into the slider's 0 to 1 scale, using the first and last point times in
    /// PointData as the ends.
    /// </summary>
    private static double NormalizedValue(long value)
    {
        var fileInfo = AppState2.Locale.PointData;
        return MathHelper.NormalizedValue(fileInfo.First.Value.Time, fileInfo.Last.Value.Time, value);
    }

    /// <summary>
    /// Inverse of NormalizedValue: turns a slider fraction back into a time between the same two
    /// ends.
    /// </summary>
    private static long LowValue(double percent)
    {
        var fileInfo = AppState2.Locale.PointData;
        return (long) MathHelper.ToLowValue(fileInfo.First.Value.Time, fileInfo.Last.Value.Time, percent);
    }
    #endregion

    #region Component Designer generated code

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(RangeSliderPanel));
        this.labelEnd = new System.Windows.Forms.Label();
        this.labelStart = new System.Windows.Forms.Label();
        this.c1RangeSliderFilter = new C1.Win.C1Input.C1RangeSlider();
        this.c1ThemeController1 = new C1.Win.C1Themes.C1ThemeController();

        ((System.ComponentModel.ISupportInitialize)(this.c1ThemeController1)).BeginInit();
        this.SuspendLayout();
        // 
        // labelEnd
        // 
        resources.ApplyResources(this.labelEnd, "labelMin");
        this.labelEnd.Name = "labelMin";
        this.labelEnd.Dock = DockStyle.Right;
        this.c1ThemeController1.SetTheme(this.labelEnd, "(default)");
        // 
        // labelStart
        // 
        resources.ApplyResources(this.labelStart, "labelMax");
        this.labelStart.Name = "labelMax";
        this.labelStart.Dock = DockStyle.Left;
        this.c1ThemeController1.SetTheme(this.labelStart, "(default)");
        // 
        // c1RangeSliderFilter
        // 
        resources.ApplyResources(this.c1RangeSliderFilter, "c1RangeSlider1");
        this.c1RangeSliderFilter.LowerValue = 0;
        this.c1RangeSliderFilter.Maximum = 1;
        this.c1RangeSliderFilter.Minimum = 0;
        this.c1RangeSliderFilter.Name = "c1RangeSlider1";
        this.c1RangeSliderFilter.Dock = DockStyle.Top;
        this.c1RangeSliderFilter.Enabled = false;
        this.c1ThemeController1.SetTheme(this.c1RangeSliderFilter, "(default)");
        this.c1RangeSliderFilter.UpperValue = 1;
        this.c1RangeSliderFilter.LowerValueChanged += new System.EventHandler(this.LowerSliderChanged);
        this.c1RangeSliderFilter.UpperValueChanged += new System.EventHandler(this.UpperSliderChanged);
        // 
        // TrackBarController
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.labelEnd);
        this.Controls.Add(this.labelStart);
        this.Controls.Add(this.c1RangeSliderFilter);
        this.Name = "TrackBarController";

        c1ThemeController1.SetTheme(this, "(default)");
        ((System.ComponentModel.ISupportInitialize)(this.c1ThemeController1)).EndInit();
        this.ResumeLayout(false);
    }
    #endregion
}
