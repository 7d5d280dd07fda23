/*
 * Progress dialog for automatic calibration, with a progress bar, two labels and a cancel button.
 * It has no control box, so cancelling goes through the button. Once shown, it starts a 200 ms
 * timer whose ticks go to TimerTick, and it exposes the resulting offset through ResultX, ResultY
 * and ResultZ.
 */
using C1.Win.C1Themes;
using C1.Win.C1Input;
using System;
using System.ComponentModel;
using System.Windows.Forms;

internal partial class CalibrationForm : ActivationAwareForm
{
    private const double PercentScale = 100.0;
    private const int TimeoutMs = 6000;
    private const double Tolerance = 0.2;

    private AutoCalibrator calibrator;
    private double resultX;
    private double resultY;
    private double resultZ;

    private IContainer components;
    private C1ThemeController themeController;
    private ProgressBar progressBar;
    private Label titleLabel;
    private Label detailLabel;
    private C1Button cancelButton;
    private Timer timer;

    internal CalibrationForm(ChunkIndexTable? chunks)
    {
        chunkIndex = chunks;
        InitializeComponent();
    }

    internal double ResultX
    {
        get
        {
            return resultX;
        }
        private set
        {
            resultX = value;
        }
    }

    internal double ResultY
    {
        get
        {
            return resultY;
        }
        private set
        {
            resultY = value;
        }
    }

    internal double ResultZ
    {
        get
        {
            return resultZ;
        }
        private set
        {
            resultZ = value;
        }
    }

    /// <summary>
    /// The timer starts only after the form is first shown, so no tick runs before the window is
    /// visible.
    /// </summary>
    protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);
        timer.Start();
    }

    /// <summary>
    /// Only raises the calibrator's flag, which the running calibration sees at its next progress
    /// check; if no calibrator exists yet, the click does nothing.
    /// </summary>
    private void CancelButtonClick(object sender, EventArgs e)
    {
        if (calibrator != null)
        {
            calibrator.CancelRequested = true;
        }
    }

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
        components = new Container();
        ComponentResourceManager cr = new ComponentResourceManager(typeof(CalibrationForm));
        themeController = new C1ThemeController();
        titleLabel = new Label();
        detailLabel = new Label();
        cancelButton = new C1Button();
        progressBar = new ProgressBar();
        timer = new Timer(components);
        ((ISupportInitialize)themeController).BeginInit();
        ((ISupportInitialize)cancelButton).BeginInit();
        SuspendLayout();

        cr.ApplyResources(titleLabel, ResourceStrings.fzy(39269));
        titleLabel.AutoEllipsis = true;
        titleLabel.Name = ResourceStrings.fzy(39269);
        themeController.SetTheme(titleLabel, ResourceStrings.fzy(33035));

        cr.ApplyResources(detailLabel, ResourceStrings.fzy(39288));
        detailLabel.Name = ResourceStrings.fzy(39288);
        themeController.SetTheme(detailLabel, ResourceStrings.fzy(33035));

        cr.ApplyResources(cancelButton, ResourceStrings.fzy(33025));
        cancelButton.Name = ResourceStrings.fzy(33025);
        themeController.SetTheme(cancelButton, ResourceStrings.fzy(33035));
        cancelButton.UseVisualStyleBackColor = true;
        cancelButton.VisualStyleBaseStyle = VisualStyle.Office2010Blue;
        cancelButton.Click += CancelButtonClick;

        cr.ApplyResources(progressBar, ResourceStrings.fzy(39238));
        progressBar.Name = ResourceStrings.fzy(39238);

        timer.Interval = 200;
        timer.Tick += TimerTick;
        cr.ApplyResources(this, ResourceStrings.fzy(32976));
        AutoScaleMode = AutoScaleMode.Dpi;
        ControlBox = false;
        Controls.Add(cancelButton);
        Controls.Add(detailLabel);
        Controls.Add(titleLabel);
        Controls.Add(progressBar);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        KeyPreview = true;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = ResourceStrings.fzy(39258);
        ShowIcon = false;
        ShowInTaskbar = false;
        themeController.SetTheme(this, ResourceStrings.fzy(33035));
        ((ISupportInitialize)themeController).EndInit();
        ((ISupportInitialize)cancelButton).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
