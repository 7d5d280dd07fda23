/*
 * Backs a themed cross-section form whose OpenGL top view is redrawn when certain app-wide
 * notifications arrive or when the viewport width box changes. The width is clamped, kept in a
 * field and copied to the session before each redraw. The overlay painter adds a scale bar, plus a
 * scale box when the display settings enable it. Closing unhooks the form from the notification
 * and session overlay events on AppState2 and, for user closes only, raises CloseRequested. Theme
 * changes recolor borders, backgrounds and labels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Themes;
using ZalriZo.Properties;

internal partial class CrossSectionPanel : ActivationAwareForm, IC1ThemeControl
{
    private const string ImageKey = "GarlarelCrossSection";
    /// <summary>
    /// Sized as 8192 block headers, so the byte count scales with BlockHeader.Size.
    /// </summary>
    private static readonly int MaxChunkBytes = 8192 * BlockHeader.Size;
    /// <summary>
    /// Gates whether width edits are stored and trigger a redraw; being readonly, it cannot change
    /// once construction ends.
    /// </summary>
    private readonly bool redrawOnChange;
    private string documentName;
    /// <summary>
    /// Last clamped viewport width, mirrored into the session's subview cross-section width.
    /// </summary>
    private double crossSectionWidth;
    /// <summary>
    /// Raised only when the user closes the form and no FormClosing handler cancelled the close.
    /// </summary>
    internal event EventHandler CloseRequested;

    private System.ComponentModel.IContainer components;
    private C1.Win.C1Themes.C1ThemeController c1ThemeController1;
    private C1.Win.C1Command.C1ToolBar c1ToolBar1;
    private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
    private C1.Win.C1Command.C1CommandLink c1CommandLink1;
    private System.Windows.Forms.Panel panel_Parameters;
    private C1.Win.C1Command.C1Command c1Command1;
    private C1.Win.C1Command.C1Command c1Command2;
    private C1.Win.C1Command.C1Command c1Command3;
    private C1.Win.C1Command.C1Command c1Command4;
    private C1.Win.C1Command.C1Command c1Command5;
    private C1.Win.C1Command.C1CommandLink c1CommandLink2;
    private C1.Win.C1Command.C1CommandLink c1CommandLink3;
    private C1.Win.C1Command.C1CommandLink c1CommandLink4;
    private C1.Win.C1Command.C1CommandLink c1CommandLink5;
    private C1.Win.C1Command.C1Command c1Command6;
    private C1.Win.C1Command.C1CommandLink c1CommandLink6;
    private System.Windows.Forms.Label label_Time;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_Parameters;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_Toolbar;
    private C1.Win.C1Command.C1Command c1Command7;
    private C1.Win.C1Command.C1CommandLink c1CommandLink7;
    private System.Windows.Forms.StatusStrip c1StatusBar1;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_ViewSize;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_MouseTime;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_ViewTime;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_MouseInfo;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_ViewInfo;
    private C1.Win.C1SuperTooltip.C1SuperLabel c1SuperLabel_PointInfo;

    internal DialogState Document { get; set; }

    public void ThemeChanged(object theme)
    {
        // A null theme leaves every color as it is.
        if (theme == null) return;
        C1.Win.C1Themes.C1Theme t = theme as C1.Win.C1Themes.C1Theme;

        Color boderColor = t.GetColor("BorderColor");
        this.panel_Parameters.BackColor = boderColor;
        this.c1StatusBar1.BackColor = boderColor;

        Color backColor = t.GetColor("BackColor");
        this.BackColor = backColor;
        this.flowLayoutPanel_Toolbar.BackColor = backColor;
        this.flowLayoutPanel_Parameters.BackColor = backColor;
        this.label_Time.BackColor = backColor;

        Color foreColor = t.GetColor("ForeColor");
        this.label_Time.ForeColor = foreColor;
        this.c1SuperLabel_PointInfo.ForeColor = foreColor;
        this.toolStripStatusLabel_MouseTime.ForeColor = foreColor;
        this.toolStripStatusLabel_ViewTime.ForeColor = foreColor;
        this.toolStripStatusLabel_MouseInfo.ForeColor = foreColor;
        this.toolStripStatusLabel_ViewInfo.ForeColor = foreColor;
    }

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

            if (m_Image1Control != null)
            {
                // Makes this view's rendering context current before the image control is
                // released, so its resources are freed against that context; the field is then
                // cleared so a repeated dispose skips this step.
                glControl_Top.MakeCurrent();
                ((IPanelHost)m_Image1Control).Dispose();
                m_Image1Control = null;
            }
        }

        base.Dispose(disposing);
    }
    #endregion

    #region Keyboard Actions
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // Return in the width box moves focus forward and straight back, which runs the box's
        // leave and validation handling while keeping focus there; returning true consumes the
        // key.
        if (textBox_ViewportW.Focused)
        {
            switch (keyData)
            {
                case Keys.Return:
                    this.SelectNextControl(textBox_ViewportW, true, true, true, true);
                    textBox_ViewportW.Focus();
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
        // The base call runs FormClosing handlers first, so a handler that cancels keeps this form
        // subscribed and open.
        base.OnFormClosing(e);

        if (e.Cancel)
        {
            return;
        }

        // These events live on AppState2, which keeps calling the handlers until they are removed,
        // so they are detached once the close is going ahead.
        AppState2.Notified -= HandleAppNotified;
        AppState2.Config.Session.PaintOverlay -= HandleSessionPaintOverlay;

        if (e.CloseReason == CloseReason.UserClosing)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // subscriber list.
            var handler = CloseRequested;
            if (handler == null) return;
            handler(this, EventArgs.Empty);
        }
    }
    #endregion

    #region Text changed
    protected override void OnTextChanged(EventArgs e)
    {
        // The bare document name is the caption with the resource tail plus resource string 38365
        // removed wherever that text occurs, so a caption made of a name followed by that suffix
        // yields just the name.
        base.OnTextChanged(e);
        // Executed when user renames this document.            
        documentName = Text.Replace(Resources.InspectionSectionFormTextTail + ResourceStrings.Get(38365), String.Empty);            
    }
    #endregion



    private void HandleAppNotified(object sender, ValueChangedEventArgs e)
    {
        AppEvent pt = e.Source;
        // Only the slope-scale, plane-bar and thickness notifications change what the top view
        // draws; every other source is ignored.
        switch (pt)
        {                
            case AppEvent.SlopeScaleChanged:
            case AppEvent.CutPlanePositionBarPixelMetersChanged:
            case AppEvent.ThicknessIntervalChanged:
                glControl_Top.Redraw();
                break;
            default:
                break;
        }       
  
    }

    private void toolStripStatusLabel_ViewSize_TextChanged(object sender, EventArgs e)
    {
        // A new view size makes the previous timing and info texts stale, so both are blanked
        // until they are refreshed.
        toolStripStatusLabel_ViewTime.Text = toolStripStatusLabel_ViewInfo.Text = String.Empty;

    }

    private void glControl_Top_PaintOverlay(object sender, CadToolBase e)
    {
        DisplaySettings settings = AppState2.Locale.Display;
        // The scale box is optional and drawn before the bar; the scale bar is drawn on every
        // overlay pass.
        if (settings.ViewScaleBox)
        {
            e.Renderer.DrawViewScaleBox(settings.ScaleBoxColor, settings.ScaleBarSize);
        }
        e.Renderer.DrawScaleBar(settings.ScaleBarSize, settings.ScaleBarCorner);
    }

    private void textBox_ViewportW_ValueChanged(object sender, EventArgs e)
    {
        if (redrawOnChange)
        {
            // Clamped to the box's own range, e.g. Minimum 1, Maximum 50 and a value of 80 store
            // 50; nothing is stored or redrawn when redrawOnChange is false.
            crossSectionWidth = NumericHelper.Clamp(textBox_ViewportW.Value, textBox_ViewportW.Minimum, textBox_ViewportW.Maximum);
            AppState2.Session.SubviewCrossSectionWidth = crossSectionWidth;
            glControl_Top.Redraw();
        }
    }

    private static ColorType GetSubviewPointColorType()
    {
        DisplaySettings settings = AppState2.Locale.Display;
        // A stored 0 means the subview follows the main point color type; any other value is
        // offset by one, so 3 selects ColorType 2.
        if ((int)settings.Subview2PointColorType == 0)
        {
            return settings.PointColorType;
        }
        return (ColorType)((int)settings.Subview2PointColorType - 1);
    }
}
