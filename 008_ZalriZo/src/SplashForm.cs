using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Intro splash screen.
/// </summary>
internal class SplashForm : ActivationAwareForm
{
    /// <summary>
    /// Instance.
    /// </summary>
    private static SplashForm s_intro;

    private IContainer m_components;
    private Timer m_timer;


    /// <summary>
    /// Initializes new instance of the <see cref="SplashForm"/> class.
    /// </summary>
    internal SplashForm()
    {
        InitializeComponent();
    }


    /// <summary>
    /// Shows this intro screen.
    /// </summary>
    internal static void ShowSplash()
    {
        // Without its background image no splash is shown at all.
        var introPath = System.IO.Path.Combine(Application.StartupPath, "Assets", "IntroScreen");

        var bgPath = System.IO.Path.Combine(introPath, AppState2.UseAltLogo ? "BGBasic.jpg" : "BG.jpg");

        if (!System.IO.File.Exists(bgPath))
            return;

        // Only one splash exists at a time. The static reference is never cleared, so later calls
        // after it closes also do nothing.
        if (s_intro != null)
            return;
        
        var image = Image.FromFile(bgPath);

        s_intro = new SplashForm
        {
            BackgroundImage = image,
            DoubleBuffered = true,
            Left = (Screen.PrimaryScreen.Bounds.Width - image.Width) / 2,
            Top = (Screen.PrimaryScreen.Bounds.Height - image.Height) / 2,
            Size = image.Size
        };
        
        s_intro.Show();
    }


    private void OnIntroScreenShown(object sender, EventArgs e)
    {
        // The timer starts on Shown rather than at construction, so the full display time counts
        // from when the splash is actually visible.
        m_timer.Start();
    }

    private void OnTimerTick(object sender, EventArgs e)
    {
        m_timer.Stop();
        // The modal start page disables this form by now, and Mono ignores Close() on a disabled
        // form; hiding it still takes the splash off the screen.
        Hide();
        Close();
    }


    /// <summary>
    /// <inheritdoc />
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && m_components != null)
        {
            m_components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        m_components = new Container();
        m_timer = new Timer(m_components);
        SuspendLayout();
        // 
        // m_timer
        // 
        m_timer.Interval = 2500;
        m_timer.Tick += OnTimerTick;
        // 
        // SplashForm
        // 
        AutoScaleMode = AutoScaleMode.None;
        BackgroundImageLayout = ImageLayout.Center;
        ClientSize = new Size(120, 100);
        FormBorderStyle = FormBorderStyle.None;
        Name = ResourceStrings.GetString(48485);
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.Manual;
        TopMost = true;
        Shown += OnIntroScreenShown;
        ResumeLayout(false);
    }
}
