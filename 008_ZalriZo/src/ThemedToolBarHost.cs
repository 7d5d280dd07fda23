/*
 * A themed toolbar form that drives an OpenGL view, referenced by dcf, and keeps two rendering
 * resources. The dbh field holds a ChunkSet and dbg a FileChunkCache built on it. EnsureChunkCache
 * creates them lazily. Application notifications either redraw the view or drop dbg so the next
 * EnsureChunkCache rebuilds it. Closing and disposing release both resources. Before each of these
 * disposals the code makes dcf current, so the release runs against that view.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1Themes;
using OpenTK;
using OpenTK.Graphics.OpenGL4;

internal partial class ThemedToolBarHost : ActivationAwareForm, IC1ThemeControl
{
    private IContainer components;
    private C1ThemeController themeController;
    private C1ToolBar toolBar;
    private C1CommandHolder commandHolder;
    private C1Command command1;
    private C1Command command2;
    private C1Command command3;
    private C1Command command4;
    private C1Command command5;
    private C1Command command6;
    private C1Command command7;
    private C1Command command8;
    private C1Command command9;
    private C1CommandLink commandLink1;
    private C1CommandLink commandLink2;
    private C1CommandLink commandLink3;
    private C1CommandLink commandLink4;
    private C1CommandLink commandLink5;
    private C1CommandLink commandLink6;
    private C1CommandLink commandLink7;
    private C1CommandLink commandLink8;
    private C1CommandLink commandLink9;
    private Panel headerPanel;
    private FlowLayoutPanel buttonPanel;

    /// <summary>
    /// A null theme leaves the colors unchanged. Otherwise the header takes one theme color, and
    /// the form and button panel share a second.
    /// </summary>
    public void ThemeChanged(object theme)
    {
        if (theme == null)
        {
            return;
        }

        var ct = theme as C1Theme;
        Color color = ct.GetColor(ResourceStrings.fzy(42999));
        this.headerPanel.BackColor = color;
        // The chained assignment reuses the form's new back color for the button panel, so the two
        // always match.
        this.BackColor = color = ct.GetColor(ResourceStrings.fzy(42007));
        this.buttonPanel.BackColor = color;
    }

    /// <summary>
    /// dbg was constructed with dbh, so it is released first. dbh is released through its
    /// IPanelHost interface.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing) {
            if (this.components != null) {
                this.components.Dispose();
                this.components = null;
            }
            if (this.dbg != null) {
                this.dbg.Dispose();
                this.dbg = null;
            }
            if (this.dbh != null) {
                ((IPanelHost)this.dbh).Dispose();
                this.dbh = null;
            }
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Base handlers run first so they can cancel; a cancelled close releases nothing. Setting the
    /// fields to null makes the later Dispose skip resources already freed here.
    /// </summary>
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        base.OnFormClosing(e);
        if (e.Cancel) {
            return;
        }

        if (dbg != null) {
            this.dcf.MakeCurrent();
            dbg.Dispose();
            dbg = null;
        }

        if (this.dbh != null) {
            this.dcf.MakeCurrent();
            ((IPanelHost)this.dbh).Dispose();
            this.dbh = null;
        }
        // Unsubscribing stops notifications from reaching a form that is closing.
        AppState2.Notified -= this.OnAppNotified;
    }

    private void OnAppNotified(object sender, ValueChangedEventArgs e)
    {
        // Three sources only trigger a redraw. geq and DataCleared discard the cache. The last
        // three are ignored.
        switch (e.Source) {
                case AppEvent.gff:
                case AppEvent.ggf:
                case AppEvent.ggi:
                ((IRedrawable)this.dcf).Redraw();

                break;

                case AppEvent.geq:
                case AppEvent.DataCleared:
                        // The cache is disposed and dropped; EnsureChunkCache will
                        // build a new one against the current data.
                        if (dbg != null) {
                            this.dcf.MakeCurrent();
                            dbg.Dispose();
                        }
                        dbg = null;
                    break;
                case AppEvent.ges:
                case AppEvent.get:
                case AppEvent.gew:
                    break;

        }
    }

    private void OnClearView(object sender, CadToolBase e)
    {
        // The buffers are cleared only when this member of the event is zero, and the event's
        // BackColor is used as the clear color.
        if (e.__n9c9f2ae96c0bbc0f4f78bd46 == 0) {
            GL.ClearColor(e.__n02b12c6625d8eb937a299901.BackColor);
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
        }
    }

    /// <summary>
    /// dbh is created first because the FileChunkCache needs it. Each resource is built only while
    /// it is null, so after a cache drop only dbg is rebuilt, on the existing dbh.
    /// </summary>
    private void EnsureChunkCache()
    {
        if (this.dbh == null)
        {
            this.dbh = new ChunkSet(GlViewControl.Model.gsy.__n42dc869db5c3559c5d8cc69d);
        }

        if (this.dbg == null)
        {
            this.dbg = new FileChunkCache(AppState2.AppPaths.gyb, GlViewControl.Model, this.dbh, GlViewControl.Model.gsw, this.dcf);
        }
    }
}
