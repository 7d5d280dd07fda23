/*
 * Provides a small playback window that moves a cursor through the loaded log's linked list of
 * samples and mirrors its position on a scroll bar and a time label. Application notifications set
 * the first and last nodes when a log loads, clear them when it unloads, and show or hide a second
 * toolbar as the range tool opens and closes. The play and backward buttons start a timer whose
 * ticks step the cursor by a sample count picked by the speed index, and further presses cycle
 * that speed. Each cursor change goes through the CurNode setter, which calls UpdateStates to set
 * button states, sync the scroll bar and label, and redraw the host canvas, so Host must be set
 * before the form is shown or a log loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1Themes;
using ZalriZo.Properties;
using AppMode = AppState.AppMode;
using Interpolation = MathUtil;

/// <summary>
/// Provides a playback control for a view.
/// </summary>
internal partial class TimelineNavigator : ActivationAwareForm
{
    /// <summary>
    /// Counted in samples, not time: ticks move 31, 62 or 124 nodes for speed index 0, 1 or 2, and
    /// single steps move 62.
    /// </summary>
    private const int PLAYBACK_SPEED = 62;

    /// <summary>
    /// Captured after InitializeComponent; used as the prefix of the time label and restored when
    /// no log is loaded.
    /// </summary>
    private readonly string m_lblCurTimeOriginalText;
    /// <summary>
    /// The designed right edges of the scroll bar and toolbar; the scroll bar is stretched to one
    /// or the other as the toolbar is hidden or shown.
    /// </summary>
    private readonly int m_sbPlaybackRight;
    private readonly int m_btbPlaybackRight;
    /// <summary>
    /// Cursor, first and last sample of the loaded log; all three are null while no log is loaded.
    /// </summary>
    private LinkedListNode<LogSample> m_curNode;
    private LinkedListNode<LogSample> m_minNode;
    private LinkedListNode<LogSample> m_maxNode;
    private int m_speedIndex;
    private bool m_bReverse;
    /// <summary>
    /// True only while UpdateStates writes the scroll bar value, so the ValueChanged handler does
    /// not turn that write back into a cursor move.
    /// </summary>
    private bool m_bValueChangedFrominside;

    private IContainer m_components;
    private C1ToolBar m_tbMain;
    private C1CommandHolder m_commandHolder;
    private Label m_lblCurTime;
    private C1ThemeController m_themeController;
    private C1Command m_cmdBackward;
    private C1Command m_cmdStop;
    private C1Command m_cmdPlay;
    private C1Command m_cmdStepBackward;
    private C1Command m_cmdStepForward;
    private C1CommandLink m_lnkBackward;
    private C1CommandLink m_lnkStop;
    private C1CommandLink m_lnkPlay;
    private C1CommandLink m_lnkStepBackward;
    private C1CommandLink m_lnkStepForward;
    private C1Command m_cmdFirst;
    private C1Command m_cmdLast;
    private C1CommandLink m_lnkFirst;
    private C1CommandLink m_lnkLast;
    private Timer m_timerPlay;
    private C1ToolBar m_btbPlayback;
    private C1CommandLink m_lnkMark;
    private C1Command m_cmdMark;

    /// <summary>
    /// Raised when the range has been changed.
    /// </summary>
    internal event EventHandler RangeChanged;


    /// <summary>
    /// Initializes new instance of the <see cref="TimelineNavigator"/> class.
    /// </summary>
    internal TimelineNavigator()
    {
        InitializeComponent();

        m_lblCurTimeOriginalText = m_lblCurTime.Text;

        m_sbPlaybackRight = m_sbPlayback.Right;
        m_btbPlaybackRight = m_btbPlayback.Right;

        // The toolbar starts hidden, so the scroll bar takes over its space until RangeToolOpened
        // arrives.
        m_btbPlayback.Visible = false;
        m_sbPlayback.Width = m_btbPlaybackRight - m_sbPlayback.Left;

        AppState2.Notified += OnAppNotified;
    }

    internal GlViewControl Host { private get; set; }

    /// <summary>
    /// Sets the current marker node in this view.
    /// </summary>
    private LinkedListNode<LogSample> CurNode
    {
        // Set-only; every cursor move goes through it so the controls and canvas always match the
        // cursor.
        set
        {
            m_curNode = value;
            UpdateStates();
        }
    }


    /// <summary>
    /// Occurs when theme has changed.
    /// </summary>
    /// <param name="theme">New theme.</param>
    public void ThemeChanged(object theme)
    {
        if (theme == null)
            return;

        // The form takes the theme's Control color; the time label and its panel take ControlLight
        // with ControlText for the label's text.
        var c1Theme = theme as C1Theme;
        var colorVal = c1Theme.GetColor("Control");

        BackColor = colorVal;

        // player info
        colorVal = c1Theme.GetColor("ControlLight");
        m_lblCurTime.BackColor = colorVal;
        m_pnlCurTime.BackColor = colorVal;

        colorVal = c1Theme.GetColor("ControlText");
        m_lblCurTime.ForeColor = colorVal;
    }


    /// <summary>
    /// Stops the playback and resets the playback buttons.
    /// </summary>
    internal void ResetPlayback()
    {
        // Returns at once when the timer is not running, so buttons are only reset after actual
        // playback; speed drops back to normal and both buttons show the plain images again.
        if (!m_timerPlay.Enabled)
            return;

        m_timerPlay.Stop();
        m_speedIndex = 0;

        m_cmdBackward.Image = Resources.IMAGE_PLAY_BACKWARD;
        m_cmdBackward.Checked = false;
        m_cmdStop.Enabled = false;
        m_cmdPlay.Image = Resources.IMAGE_PLAY_FORWARD;
        m_cmdPlay.Checked = false;
    }

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    protected override void OnVisibleChanged(EventArgs e)
    {
        base.OnVisibleChanged(e);

        if (Visible)
        {
            // The overlay handler is attached only while visible; RedrawOverride in both branches
            // makes it appear or vanish at once, and hiding also stops playback.
            Host.Canvas.OverlayDrawing += OnOverlayDrawing;
            Host.Canvas.RedrawOverride();
            return;
        }

        Host.Canvas.OverlayDrawing -= OnOverlayDrawing;
        Host.Canvas.RedrawOverride();
        ResetPlayback();
    }

    private void OnAppNotified(object sender, ValueChangedEventArgs e)
    {
        var source = e.Source;
        if (source == AppEvent.RangeToolOpened)
        {
            m_btbPlayback.Visible = true;
            m_sbPlayback.Width = m_sbPlaybackRight - m_sbPlayback.Left;
        }
        else if (source == AppEvent.RangeToolClosed)
        {
            m_btbPlayback.Visible = false;
            m_sbPlayback.Width = m_btbPlaybackRight - m_sbPlayback.Left;
        }
        else if (source == AppEvent.LogLoaded)
        {
            // A newly loaded log puts the cursor on its first sample.
            m_minNode = AppState2.Locale.LogData.FirstSample;
            m_maxNode = AppState2.Locale.LogData.LastSample;
            CurNode = m_minNode;
        }
        else if (source == AppEvent.LogUnloaded)
        {
            // Playback stops before the nodes are cleared, so no later tick steps from a null
            // cursor.
            ResetPlayback();
            CurNode = null;
            m_minNode = m_maxNode = null;
        }
    }

    private void timerOnTick(object sender, EventArgs e)
    {
        int step;

        if (m_speedIndex == 0)
            step = PLAYBACK_SPEED / 2;
        else if (m_speedIndex == 1)
            step = PLAYBACK_SPEED;
        else
            step = PLAYBACK_SPEED * 2;

        // A step returns false only when the cursor is already at the end in that direction, so a
        // partial step near the end still succeeds and the next tick stops playback.
        if (m_bReverse)
        {
            if (!stepBackward(step))
                ResetPlayback();
        }
        else
        {
            if (!stepForward(step))
                ResetPlayback();
        }
    }

    private void dragAreaMouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button != MouseButtons.Left || e.Clicks != 1)
            return;

        // Releasing capture and sending a non-client left-button-down on the caption lets the
        // window be dragged by this area; double clicks and other buttons are ignored.
        TextFormatter.ReleaseCapture();
        TextFormatter.SendMessage(this, NativeConstants.WmNcLButtonDown, (IntPtr)NativeConstants.HtCaption, IntPtr.Zero);
    }

    private void moveCursorScrollBarValueChanged(object sender, EventArgs e)
    {
        if (m_bValueChangedFrominside)
            return;

        // The scroll position is taken as a fraction of the scroll range and mapped onto the span
        // between the first and last sample times; moveCursor then finds the nearest sample.
        var num = Interpolation.InverseLerp(m_sbPlayback.Minimum, m_sbPlayback.Maximum, m_sbPlayback.Value);
        var num2 = (long) Interpolation.Lerp(m_minNode.Value.Time, m_maxNode.Value.Time, num);
        moveCursor(num2);
    }

    private void cursorValueChanged(object sender, EventArgs e)
    {
        // Any cursor value change is passed on to listeners as RangeChanged.
        RangeChanged?.Invoke(this, EventArgs.Empty);
    }

    private void backwardPlaybackButtonClicked(object sender, ClickEventArgs e)
    {
        // The first press starts reverse playback; a press during forward play reverses it at
        // normal speed; a press during reverse play cycles speed 0, 1, 2 and back to 0, so the
        // fourth press returns to normal.
        if (!m_timerPlay.Enabled)
        {
            //
            // start playback
            //
            m_bReverse = true;
            m_timerPlay.Start();
        }
        else if (!m_bReverse)
        {
            m_bReverse = true;
            m_speedIndex = 0;
            m_cmdPlay.Checked = false;
            m_cmdPlay.Image = Resources.IMAGE_PLAY_FORWARD;
        }
        else
        {
            switch (m_speedIndex)
            {
                case 0:
                    m_speedIndex = 1;
                    m_cmdBackward.Image = Resources.IMAGE_PLAY_BACKWARD_X2;
                    break;
                case 1:
                    m_speedIndex = 2;
                    m_cmdBackward.Image = Resources.IMAGE_PLAY_BACKWARD_X4;
                    break;
                case 2:
                    m_speedIndex = 0;
                    m_cmdBackward.Image = Resources.IMAGE_PLAY_BACKWARD;
                    break;
            }
        }

        // After any press, forward play stays available for switching direction.
        m_cmdPlay.Enabled = true;
        m_cmdBackward.Checked = true;
    }

    /// <summary>
    /// pause the playback 
    /// </summary>
    private void stopButtonClicked(object sender, ClickEventArgs e)
    {
        ResetPlayback();
    }

    private void playButtonClicked(object sender, ClickEventArgs e)
    {
        // Mirrors the backward button with the directions swapped.
        if (!m_timerPlay.Enabled)
        {
            //
            // start playback
            //
            m_bReverse = false;
            m_timerPlay.Start();
        }
        else if (m_bReverse)
        {
            m_bReverse = false;
            m_speedIndex = 0;
            m_cmdBackward.Checked = false;
            m_cmdBackward.Image = Resources.IMAGE_PLAY_BACKWARD;
        }
        else
        {
            switch (m_speedIndex)
            {
                case 0:
                    m_speedIndex = 1;
                    m_cmdPlay.Image = Resources.IMAGE_PLAY_FORWARD_X2;
                    break;
                case 1:
                    m_speedIndex = 2;
                    m_cmdPlay.Image = Resources.IMAGE_PLAY_FORWARD_X4;
                    break;
                case 2:
                    m_speedIndex = 0;
                    m_cmdPlay.Image = Resources.IMAGE_PLAY_FORWARD;
                    break;
            }
        }

        m_cmdBackward.Enabled = true;
        m_cmdPlay.Checked = true;
    }

    private void skipToPreviousStepButtonClicked(object sender, ClickEventArgs e)
    {
        // Manual steps use the normal step and ignore whether the cursor was already at an end.
        stepBackward(PLAYBACK_SPEED);
    }

    private void skipToNextStepButtonClicked(object sender, ClickEventArgs e)
    {
        stepForward(PLAYBACK_SPEED);
    }

    private void firstButtonClicked(object sender, ClickEventArgs e)
    {
        CurNode = m_minNode;
    }

    private void lastButtonClicked(object sender, ClickEventArgs e)
    {
        CurNode = m_maxNode;
    }

    private void markButtonClicked(object sender, ClickEventArgs e)
    {
        // In PickStart the cursor's time becomes the range start and the tracker moves to PickEnd;
        // in PickEnd or RangeDone it sets the end, so repeated presses overwrite the end; other
        // modes do nothing.
        var tracker = AppState2.Tracker;
        var mode = tracker.Mode;

        if (mode == AppMode.PickStart)
        {
            tracker.SetRangeStart(m_curNode.Value.Time);
            tracker.SetMode(AppMode.PickEnd);
        }
        else if (mode == AppMode.PickEnd || mode == AppMode.RangeDone)
        {
            tracker.SetRangeEnd(m_curNode.Value.Time);
            tracker.SetMode(AppMode.RangeDone);
        }
    }

    private bool stepBackward(int step)
    {
        // With no previous node the cursor is left as is and false is returned; otherwise it moves
        // up to step nodes and stops early at the first node, e.g. 10 nodes back with step 62
        // lands on the first node and returns true.
        var linkedListNode = m_curNode.Previous;

        if (linkedListNode == null)
            return false;
        
        var linkedListNode2 = m_curNode;
        var count = 0;
        while (count < step)
        {
            var nextNode = linkedListNode2.Previous;

            if (nextNode == null)
                break;
            
            linkedListNode2 = nextNode;
            ++count;
        }
        
        CurNode = linkedListNode2;
        return true;
    }

    private bool stepForward(int step)
    {
        // Same as stepBackward in the forward direction, stopping at the last node.
        var linkedListNode = m_curNode.Next;

        if (linkedListNode == null)
            return false;
        
        var linkedListNode2 = m_curNode;
        var count = 0;
        while (count < step)
        {
            var next = linkedListNode2.Next;

            if (next == null)
                break;
            
            linkedListNode2 = next;
            ++count;
        }
        
        CurNode = linkedListNode2;
        return true;
    }

    private void moveCursor(long value)
    {
        // Scans from the first node for the adjacent pair whose times enclose value, then takes
        // the nearer one; e.g. times 100 and 200 with value 160 give 60 > 40 so 200, while value
        // 150 ties and keeps 100. If no pair encloses value the scan ends on the last node.
        var node = m_minNode;
        
        while (node != m_maxNode)
        {
            if (node.Value.Time > value || node.Next.Value.Time < value)
            {
                node = node.Next;
                continue;
            }

            if (value - node.Value.Time > node.Next.Value.Time - value)
                node = node.Next;

            break;
        }

        CurNode = node;
    }

    private void UpdateStates()
    {
        // Buttons that move back need a previous node, those that move forward need a next node,
        // and stop also needs a running timer.
        m_cmdBackward.Enabled = m_curNode?.Previous != null;
        m_cmdStop.Enabled = m_curNode != null && m_timerPlay.Enabled;
        m_cmdPlay.Enabled = m_curNode?.Next != null;
        m_cmdStepBackward.Enabled = m_curNode?.Previous != null;
        m_cmdStepForward.Enabled = m_curNode?.Next != null;
        m_cmdFirst.Enabled = m_curNode?.Previous != null;
        m_cmdLast.Enabled = m_curNode?.Next != null;
        m_sbPlayback.Enabled = m_curNode != null;

        if (m_curNode != null)
        {
            // The cursor's time is mapped back to a scroll value; the flag keeps that write from
            // moving the cursor again through a rounded time.
            m_bValueChangedFrominside = true;
            var num = Interpolation.InverseLerp(m_minNode.Value.Time, m_maxNode.Value.Time, m_curNode.Value.Time);
            m_sbPlayback.Value = (int) Math.Round(Interpolation.Lerp(m_sbPlayback.Minimum, m_sbPlayback.Maximum, num));
            m_bValueChangedFrominside = false;
            // The label shows the original text, a separator string and the cursor's formatted
            // time.
            m_lblCurTime.Text = m_lblCurTimeOriginalText + ResourceStrings.GetString(38365) + FileTimeHelper.FormatFileTimeCustom(m_curNode.Value.Time);
        }
        else
        {
            // With no log the scroll bar returns to 0 without triggering a cursor move.
            m_sbPlayback.Enabled = false;
            m_bValueChangedFrominside = true;
            m_sbPlayback.Value = 0;
            m_bValueChangedFrominside = false;
            m_lblCurTime.Text = m_lblCurTimeOriginalText;
        }

        // The canvas is redrawn so its overlay follows the cursor.
        Host.Canvas.RedrawOverride();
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

    /// <summary>
    /// Win32 message WM_NCLBUTTONDOWN and hit-test code HTCAPTION, used by dragAreaMouseDown to
    /// move the window.
    /// </summary>
    private static class NativeConstants
    {
        internal const int WmNcLButtonDown = 161;
        internal const int HtCaption = 2;
    }
}
