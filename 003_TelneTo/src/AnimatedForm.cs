/*
 * Runs a Win32 AnimateWindow effect when the form is shown or hidden. The window procedure checks
 * message 24 after the base handler has run and sends it to the show path or the hide path. Each
 * path starts from a fixed Activate or Hide flag and adds entries from two static tables, indexed
 * by the integer value of the chosen mode and direction, then calls user32. The six properties
 * only store settings, and the constructor sets both paths to no animation with zero duration.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security.Permissions;
using System.ComponentModel;

public class AnimatedForm : Form
{
    #region Fields (4)  

    private Stage showAnimation;
    private Level showDirection;
    private uint showMSecs;
    private Stage hideAnimation;
    private Level hideDirection;
    private uint hideMSecs;

    #endregion  Fields 

    #region Constructors (1)  

    public AnimatedForm()
    {
        // Both paths start at Begin and Level0, which the animate methods treat as off, so a new
        // form shows and hides without any effect.
        ShowMode = Stage.Begin;
        ShowDirection = Level.Level0;
        ShowDuration = 0;
        HideMode = Stage.Begin;
        HideDirection = Level.Level0;
        HideDuration = 0;
    }

    #endregion  Constructors 

    #region Properties (6)  

    [DefaultValue(Stage.Begin)]
    public Stage ShowMode
    {
        get { return showAnimation; }
        set { showAnimation = value; }
    }

    [DefaultValue(Level.Level0)]
    public Level ShowDirection
    {
        get { return showDirection; }
        set { showDirection = value; }
    }

    [DefaultValue(0)]
    public uint ShowDuration
    {
        get { return showMSecs; }
        set { showMSecs = value; }
    }

    [DefaultValue(Stage.Begin)]
    public Stage HideMode
    {
        get { return hideAnimation; }
        set { hideAnimation = value; }
    }

    [DefaultValue(Level.Level0)]
    public Level HideDirection
    {
        get { return hideDirection; }
        set { hideDirection = value; }
    }

    [DefaultValue(0)]
    public uint HideDuration
    {
        get { return hideMSecs; }
        set { hideMSecs = value; }
    }

    #endregion  Properties 

    #region Methods (4)  

    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    protected override void WndProc(ref Message m)
    {
        // The base handler runs first so the form finishes its own handling of the message before
        // any animation starts.
        base.WndProc(ref m);
        switch (m.Msg)
        {
            case 24:
                // Nothing animates in the designer or when LParam is nonzero. A WParam of 1
                // selects the show path and any other value selects the hide path.
                if (!this.DesignMode && m.LParam.ToInt32() == 0)
                {
                    if (m.WParam.ToInt32() == 1)
                        OnShowAnimate();
                    else
                        OnHideAnimate();
                }
                break;
            default:
                break;
        }
    }

    private void OnShowAnimate()
    {
        // If either value is left at its default, the call is skipped. For example, a mode with
        // integer value 3 and a direction of 2 give Activate | Blend | HorizontalPositive =
        // 0x000A0001.
        if (ShowMode != Stage.Begin && ShowDirection != Level.Level0)
        {
            AnimationFlags dwFlags = AnimationFlags.Activate;
            // The enum values are used directly as array indexes, so they must stay within the
            // table bounds: 0 to 3 for modes and 0 to 9 for directions.
            dwFlags |= animateFlags[(int) ShowMode];
            dwFlags |= animateDirs[(int) ShowDirection];
            SafeNativeMethods.AnimateWindow(Handle, ShowDuration, dwFlags);
            // Queues a repaint of the form once the animation call returns.
            Invalidate();
        }
    }

    private void OnHideAnimate()
    {
        if (HideMode != Stage.Begin && HideDirection != Level.Level0)
        {
            AnimationFlags dwFlags = AnimationFlags.Hide;
            dwFlags |= animateFlags[(int) HideMode];
            dwFlags |= animateDirs[(int) HideDirection];
            SafeNativeMethods.AnimateWindow(Handle, HideDuration, dwFlags);
        }
    }
    #endregion  Methods 

    #region Private Fields (2)  

    /// <summary>
    /// Indexed by the mode value: 0 and 1 add no effect flag, 2 adds Slide and 3 adds Blend.
    /// </summary>
    private static readonly AnimationFlags[] animateFlags = new AnimationFlags[]
                                                    {AnimationFlags.None, AnimationFlags.None, AnimationFlags.Slide, AnimationFlags.Blend};
    /// <summary>
    /// Indexed by the direction value: 0 adds nothing, 1 adds Center, 2 to 5 add single directions,
    /// and 6 to 9 add pairs of one horizontal and one vertical flag.
    /// </summary>
    private static readonly AnimationFlags[] animateDirs = new AnimationFlags[]
                                                   {AnimationFlags.None, AnimationFlags.Center,
                                                    AnimationFlags.HorizontalPositive, AnimationFlags.HorizontalNegative,
                                                    AnimationFlags.VerticalPositive, AnimationFlags.VerticalNegative,
                                                    AnimationFlags.HorizontalPositive | AnimationFlags.VerticalPositive,
                                                    AnimationFlags.HorizontalPositive | AnimationFlags.VerticalNegative,
                                                    AnimationFlags.HorizontalNegative | AnimationFlags.VerticalPositive,
                                                    AnimationFlags.HorizontalNegative | AnimationFlags.VerticalNegative};

    #endregion  Private Fields 

    [System.Security.SuppressUnmanagedCodeSecurity]
    private static class SafeNativeMethods
    {
        /// <summary>
        /// Returns the native result as an int, which both callers ignore.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "AnimateWindow")] public static extern int AnimateWindow(IntPtr hWnd, uint dwTimeMSec, AnimationFlags style);
    }


    [Flags]
    private enum AnimationFlags : int
    {
        None = 0x00000000,
        HorizontalPositive = 0x00000001,    // Animates the window from left to right.
        HorizontalNegative = 0x00000002,    // Animates the window from right to left.
        VerticalPositive = 0x00000004,      // Animates the window from top to bottom.
        VerticalNegative = 0x00000008,      // Animates the window from bottom to top.
        Center = 0x00000010,                // Makes the window appear to collapse inward if AW_HIDE is used or expand outward if the AW_HIDE is not used.
        Hide = 0x00010000,                  // Hides the window. By default, the window is shown.
        Activate = 0x00020000,              // Activates the window.
        Blend = 0x00080000,                 // Uses a fade effect. This flag can be used only if hwnd is a top-level window.
        Slide = 0x00040000                  // Uses slide animation. This flag can be used only if hwnd is a top-level window.
    }
}
