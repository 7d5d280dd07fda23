/*
 * Hosts a themed OpenGL model view with camera rotation commands, a subview toggle with view-width
 * and section-position edits, and a switch between the panel's own model and a shared point cloud.
 * EnsureChunkCache builds the chunk cache lazily from whichever source the shared-model command
 * selects, and setting chunkCache to null on cloud load, cloud clear or toggle forces a rebuild on
 * its next call. With the subview on, each paint raises SubviewChanged, and redraw requests add a
 * pending redraw that the timer performs once. Closing unhooks handlers from AppState2 and raises
 * CloseRequested for user closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Themes;

using ZalriZo.Properties;

internal partial class ModelViewPanel : ActivationAwareForm, IC1ThemeControl
{
    /// <summary>
    /// Bytes per megabyte as a long, so multiplying a megabyte setting by it is not done in int
    /// range.
    /// </summary>
    private const long OneMegabyte = 1024 * 1024;
    private readonly bool redrawOnChange;
    private string documentName;
    /// <summary>
    /// Mirrors the subview checkbox; while true, every paint raises SubviewChanged and rotations
    /// schedule a timed follow-up redraw.
    /// </summary>
    private bool isSubviewEnabled;
    /// <summary>
    /// Latest section position read from its edit; written on every value change whether or not a
    /// redraw follows.
    /// </summary>
    private double sectionPosition;
    /// <summary>
    /// Set when a follow-up redraw is wanted; the timer tick clears it and redraws once, so several
    /// requests before the tick produce a single extra redraw.
    /// </summary>
    private bool isRedrawPending;
    internal event EventHandler CloseRequested;

    private System.ComponentModel.IContainer components;
    private C1.Win.C1Themes.C1ThemeController c1ThemeController1;
    private C1.Win.C1Command.C1ToolBar c1ToolBar1;
    private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
    private C1.Win.C1Command.C1Command c1Command1;
    private C1.Win.C1Command.C1Command c1Command2;
    private C1.Win.C1Command.C1Command c1Command3;
    private C1.Win.C1Command.C1Command c1Command4;
    private C1.Win.C1Command.C1Command c1Command5;
    private C1.Win.C1Command.C1Command c1Command6;
    private C1.Win.C1Command.C1Command c1Command7;
    private C1.Win.C1Command.C1Command c1Command8;
    private C1.Win.C1Command.C1Command c1Command9;
    private C1.Win.C1Command.C1Command c1Command10;
    private C1.Win.C1Command.C1Command c1Command11;
    private C1.Win.C1Command.C1Command c1Command12;
    private C1.Win.C1Command.C1CommandLink c1CommandLink1;
    private C1.Win.C1Command.C1CommandLink c1CommandLink2;
    private C1.Win.C1Command.C1CommandLink c1CommandLink3;
    private C1.Win.C1Command.C1CommandLink c1CommandLink4;
    private C1.Win.C1Command.C1CommandLink c1CommandLink5;
    private C1.Win.C1Command.C1CommandLink c1CommandLink6;
    private C1.Win.C1Command.C1CommandLink c1CommandLink7;
    private C1.Win.C1Command.C1CommandLink c1CommandLink8;
    private C1.Win.C1Command.C1CommandLink c1CommandLink9;
    private C1.Win.C1Command.C1CommandLink c1CommandLink10;
    private C1.Win.C1Command.C1CommandLink c1CommandLink11;
    private C1.Win.C1Command.C1CommandLink c1CommandLink12;
    private System.Windows.Forms.Panel panel_View;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_Subview;
    private System.Windows.Forms.Label label_ViewWidth;
    private System.Windows.Forms.Label label_SectionPosition;
    private C1.Win.C1Command.C1Command c1Command13;
    private C1.Win.C1Command.C1CommandLink c1CommandLink13;
    private System.Windows.Forms.Timer timer_Redraw;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_Toolbar;
    private System.Windows.Forms.StatusStrip statusStrip1;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_MouseTime;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_MouseInfo;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_ViewTime;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_ViewSize;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_ViewInfo;
    private C1.Win.C1Command.C1Command c1Command_SharedModel;
    private C1.Win.C1Command.C1CommandLink c1CommandLink_SharedModel;

    #region Dispose
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
                components = null;
            }

            if (modelChunks != null)
            {
                // Each chunk set is released with the view's rendering context made current, then
                // its field is nulled so a repeated dispose skips it.
                glControl_View.MakeCurrent();
                ((IDisposable)modelChunks).Dispose();
                modelChunks = null;
            }

            if (sharedChunks != null)
            {
                glControl_View.MakeCurrent();
                ((IDisposable)sharedChunks).Dispose();
                sharedChunks = null;
            }
        }

        base.Dispose(disposing);
    }
    #endregion

    #region Keyboard Actions
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // Arrow keys step the section position unless the width box has focus: 0.1 per press, or 1
        // with Shift, e.g. 2.0 becomes 2.1 on Up and 1.0 on Shift+Down; other modifier
        // combinations fall through.
        if (!decimalEdit_ViewWidth.Focused)
        {
            switch (keyData)
            {
                case Keys.Up:
                    decimalEdit_SectionPosition.Value += 0.1;
                    return true;
                case Keys.Down:
                    decimalEdit_SectionPosition.Value -= 0.1;
                    return true;
                case Keys.Shift | Keys.Up:
                    decimalEdit_SectionPosition.Value += 1d;
                    return true;
                case Keys.Shift | Keys.Down:
                    decimalEdit_SectionPosition.Value -= 1d;
                    return true;
            }
        }

        // Return in either edit moves focus forward and back to the same edit, running its leave
        // and validation handling, and consumes the key.
        if (keyData == Keys.Return)
        {
            if (decimalEdit_ViewWidth.Focused)
            {
                this.SelectNextControl(decimalEdit_ViewWidth, true, true, true, true);
                decimalEdit_ViewWidth.Focus();
                return true;
            }
            if (decimalEdit_SectionPosition.Focused)
            {
                this.SelectNextControl(decimalEdit_SectionPosition, true, true, true, true);
                decimalEdit_SectionPosition.Focus();
                return true;
            }
        }

        return base.ProcessCmdKey(ref msg, keyData);
    }
    #endregion

    #region Form Closing
    /// <summary>
    /// Overrides the OnFormClosing        
    /// </summary>
    /// <param name="e">Contains event data.</param>
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        // Handlers run first; a cancelled close leaves every subscription in place.
        base.OnFormClosing(e);

        if (e.Cancel)
        {
            return;
        }

        // Both handlers hang off AppState2 and are removed once the close will go ahead, so the
        // closed form gets no further callbacks.
        AppState2.Notified -= HandleAppNotified;
        AppState2.Config.Session.OverlayDrawing -= HandleSessionPaintOverlay;

        if (e.CloseReason == CloseReason.UserClosing)
        {
            var handler = CloseRequested;
            if (handler == null) return;
            handler(this, EventArgs.Empty);
        }
    }
    #endregion

    #region Text changed
    protected override void OnTextChanged(EventArgs e)
    {
        base.OnTextChanged(e);
        // Strips the same caption suffix as the cross-section form to recover the document name.
        documentName = this.Text.Replace(Resources.InspectionSectionFormTextTail + ResourceStrings.Get(38365), string.Empty);
    }
    #endregion

    private void HandleAppNotified(object sender, ValueChangedEventArgs e)
    {
        // Loading or clearing a cloud drops the chunk cache so EnsureChunkCache rebuilds it from
        // the new data; a shared model load enables the toggle and copies its text into the
        // tooltip.
        switch (e.Source)
        {
            case AppEvent.SlopeScaleChanged:
            case AppEvent.CutPlanePositionBarPixelMetersChanged:
            case AppEvent.ThicknessIntervalChanged:
                glControl_View.Redraw();
                break;
            case AppEvent.PointCloudLoaded:
            case AppEvent.PointCloudCleared:
                chunkCache = null;
                break;
            case AppEvent.SharedModelLoaded:
                c1Command_SharedModel.ToolTipText = c1Command_SharedModel.Text;
                c1Command_SharedModel.Enabled = true;
                break;
            default:
                break;
        }
    }

    private void timer_Redraw_Tick(object sender, EventArgs e)
    {
        // Stopped first so each start yields a single tick; a redraw happens only if a request is
        // still pending.
        timer_Redraw.Stop();
        if (isRedrawPending)
        {
            isRedrawPending = false;
            glControl_View.Redraw();
        }
    }

    private void toolStripStatusLabel_ViewSize_TextChanged(object sender, EventArgs e)
    {
        // A new view size blanks the old timing and info texts.
        toolStripStatusLabel_ViewTime.Text = toolStripStatusLabel_ViewInfo.Text = String.Empty;

    }

    private void glControl_View_PaintOverlay(object sender, ViewOverlayEventArgs e)
    {
        DisplaySettings settings = AppState2.Locale.Display;
        // The scale box is drawn only when enabled; the scale bar is drawn on every pass.
        if (settings.ViewScaleBox)
        {
            e.Renderer.DrawViewScaleBox(settings.ScaleBoxColor, settings.ScaleBarSize);
        }
        e.Renderer.DrawScaleBar(settings.ScaleBarSize, settings.ScaleBarCorner);
    }

    private void glControl_View_Paint(object sender, PaintEventArgs e)
    {
        // Each paint of the main view with the subview on tells listeners that the subview must
        // follow.
        if (isSubviewEnabled)
        {
            AppState2.RaiseNotified(this, AppEvent.SubviewChanged, null);
        }
    }

    private void decimalEdit_ValueChanged(object sender, EventArgs e)
    {
        // Shared by both edits: the width goes to the session and the position to the field on
        // every change, and Update repaints the position edit at once; only the redraw waits on
        // redrawOnChange.
        AppState2.Session.SubviewViewWidth = decimalEdit_ViewWidth.Value;
        sectionPosition = decimalEdit_SectionPosition.Value;
        decimalEdit_SectionPosition.Update();
        if (redrawOnChange)
        {
            glControl_View.Redraw();
        }
    }

    private void c1Command_RotateLeft_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
    {
        // Each rotation goes through RequestRedraw so the subview gets its timed follow-up redraw.
        camera.RotateLeft();
        RequestRedraw();
    }

    private void c1Command_RotateRight_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
    {
        camera.RotateRight();
        RequestRedraw();
    }

    private void c1Command_RotateUp_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
    {
        camera.RotateUp();
        RequestRedraw();
    }

    private void c1Command_RotateDown_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
    {
        camera.RotateDown();
        RequestRedraw();
    }

    private void c1Command_SharedModel_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
    {
        // Flipping the source invalidates the cache, and EnsureChunkCache then rebuilds it from
        // the shared or the model cloud.
        c1Command_SharedModel.Checked = !c1Command_SharedModel.Checked;
        chunkCache = null;
        glControl_View.Redraw();
    }

    private void checkBox_Subview_CheckedChanged(object sender, EventArgs e)
    {
        isSubviewEnabled = checkBox_Subview.Checked;
        // Layout and text updates are held while both edits are enabled or disabled to match the
        // checkbox.
        TextFormatter.BeginUpdate(flowLayoutPanel_Subview);
        flowLayoutPanel_Subview.SuspendLayout();
        decimalEdit_ViewWidth.Enabled = isSubviewEnabled;
        decimalEdit_SectionPosition.Enabled = isSubviewEnabled;
        flowLayoutPanel_Subview.ResumeLayout();
        TextFormatter.EndUpdate(flowLayoutPanel_Subview);
        if (redrawOnChange)
        {
            // Same pattern as RequestRedraw: one redraw now and one pending redraw on the timer
            // tick.
            isRedrawPending = true;
            glControl_View.Redraw();
            timer_Redraw.Start();
        }
        // Once the subview is off, paints no longer raise SubviewChanged, so it is raised once
        // here to let listeners see the change.
        if (!isSubviewEnabled)
        {
            AppState2.RaiseNotified(this, AppEvent.SubviewChanged, null);
        }
    }

    private void EnsureChunkCache()
    {
        if (c1Command_SharedModel.Checked)
        {
            // Slot counts divide megabyte budgets by the bytes of 65536 block headers and
            // truncate, e.g. if blockBytes equals one megabyte, a 256 MB setting gives 256 slots.
            int blockBytes = BlockHeader.Size * 65536;
            // The shared pool is held on WindowManager and built only when absent; later calls
            // reuse it with whatever sizes it was created with.
            if (WindowManager.SharedHost == null)
            {
                int vboSlots = (int)(AppState2.Session.VboCacheSize * OneMegabyte / blockBytes);
                int memSlots = (int)(AppState2.Session.MemCacheSize * OneMegabyte / blockBytes);
                WindowManager.SharedHost = new PersistentBufferPool(vboSlots, memSlots);
            }
            // This panel's chunk set wraps the pool's storage buffer handle and outlives cache
            // rebuilds; only chunkCache is recreated after invalidation.
            if (sharedChunks == null)
            {
                sharedChunks = new ChunkSet(WindowManager.SharedHost.StorageBuffer.Handle);
            }
            if (chunkCache == null)
            {
                // The draw-points VBO budget becomes a slot count the same way as the pool sizes.
                chunkCache = new ChunkCache(AppState2.Locale.SharedCloud, WindowManager.SharedHost, sharedChunks, (int)(AppState2.Session.DrawPointsVboSize * OneMegabyte / blockBytes), true, true);
            }
        }
        else
        {
            if (modelChunks == null)
            {
                // Without the shared model, the chunk set and the cache use GlViewControl.Model
                // and all of its slots.
                modelChunks = new ChunkSet(GlViewControl.Model.StorageBuffer.Handle);
            }
            if (chunkCache == null)
            {
                chunkCache = new ChunkCache(AppState2.Locale.ModelCloud, GlViewControl.Model, modelChunks, GlViewControl.Model.SlotCount, false, true);
            }
        }
    }

    private void RequestRedraw()
    {
        // With the subview on, a pending redraw is queued for the timer tick in addition to the
        // immediate one.
        if (isSubviewEnabled)
        {
            isRedrawPending = true;
            glControl_View.Redraw();
            timer_Redraw.Start();
            return;
        }
        glControl_View.Redraw();
    }
}
