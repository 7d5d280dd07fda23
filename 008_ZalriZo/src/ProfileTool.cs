/*
 * Builds a polygon from vertices held in chkList. A double-click with at least three vertices sets
 * remove, which stops the redraws on move and leave and switches the guide to its third message.
 * Right-click first clears remove, then removes vertices from the end, and closes the tool once
 * the list is empty. LoadFromFile can supply the outline from a geometry file instead, and it sets
 * remove the same way.
 */
using System;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;

partial class ProfileTool : CadToolBase
{
    internal bool IsOpen
    {
        get { return isOpen; }
    }

    protected override void OnCadRClick(object sender, global::CadMouseEventArgs e)
    {
        base.OnCadRClick(sender, e);
        // While the dialog is shown, right-click does nothing at all, not even a redraw.
        if (dialog.Visible)
            return;
        if (chkList.Count != 0)
        {
            // When remove is set, the first right-click only clears it and keeps every vertex.
            // Later clicks remove one vertex each, starting from the last.
            if (remove)
                remove = false;
            else
                chkList.RemoveAt(chkList.Count - 1);
            base.m_ctrl.RedrawOverride();
            UpdateGuide();
            return;
        }
        this.Close(false);
    }
    protected override void OnCadLDoubleClick(object sender, global::CadMouseEventArgs e)
    {
        base.OnCadLDoubleClick(sender, e);
        if (!remove)
        {
            if (chkList.Count >= 3)//最低でも三角形を形成
            {

                // Nothing shown here clears remove except a right-click, so a repeated
                // double-click has no effect.
                remove = true;
                base.m_ctrl.RedrawOverride();
                UpdateGuide();
            }
        }
    }
    protected override void OnMouseMove(object sender, global::CadMouseEventArgs e)
    {
        base.OnMouseMove(sender, e);
        if (!remove)
        {
            // Redraws during moves only while vertices exist and remove is clear.
            if (chkList.Count != 0)
                base.m_ctrl.RedrawOverride();
        }
    }
    protected override void OnMouseLeave(object sender, EventArgs e)
    {
        base.OnMouseLeave(sender, e);
        if (!remove)
        {
            if (chkList.Count != 0)
                base.m_ctrl.RedrawOverride();
        }
    }
    void OnCloseClick(object sender, EventArgs e)
    {
        this.Close(false);
    }
    void OnDialogHidden(object sender, EventArgs e)
    {
        AppState2.MainForm.Activate();
        dialog.Hide();
        base.m_ctrl.RedrawOverride();
    }
    void ShowPolygonDialog()
    {
        dialog.SetResults(chkList);//ダイアログ内にデータ渡し
        dialog.Show(AppState2.MainForm);//ダイアログ表示
    }
    void UpdateGuide()
    {
        // Message 0 is for fewer than three vertices while drawing, 1 for three or more, and 2
        // once remove is set.
        if (!remove && chkList.Count < 3)
        {
            buttonBar.SetMessage(0);
            buttonBar.SetActive(0, false);
        }
        else if (!remove)
        {
            buttonBar.SetMessage(1);
            buttonBar.SetActive(1, false);
        }
        else
        {
            buttonBar.SetMessage(2);
            buttonBar.SetActive(2, false);
        }
    }
    /// <summary>
    /// Appends the outer ring of the first geometry in a user-picked file to chkList without
    /// clearing it, and converts each point to world coordinates in the project's EPSG system. It
    /// returns true and sets remove only when the list ends up non-empty.
    /// </summary>
    bool LoadFromFile()
    {
        using (var open = new OpenFileDialog())
        {
            string ext = ResourceStrings.GetString(55403);
            open.DefaultExt = ext;
            open.Filter = ResourceStrings.GetString(55399);
            if (open.ShowDialog(AppState2.MainForm) != DialogResult.OK)
                return false;
            try
            {
                using (var stream = File.OpenRead(open.FileName))
                {
                    // The as cast gives null for other content. chunk.Root then throws, and the
                    // catch below reports that.
                    var chunk = GeometryFileReader.Read(stream).Content as GeometryDocument;

                    var geom = this.FindGeometry(chunk.Root);
                    if (geom == null)
                    {
                        MessageHelper.ShowError(ResourceStrings.GetString(55369));
                        return false;
                    }

                    var converter = new MsfView.TileMap.CoordinateProjector();
                    converter.SetEpsgCode(AppState2.Locale.ProjectData.Epsg);
                    foreach (var c in geom.Boundary.Ring.Points)
                    {
                        // ToWorld is given Y before X, and the X and Y it returns become the
                        // vertex.
                        var p = converter.ToWorld(c.Y, c.X);
                        chkList.Add(new PolygonPoint(p.X, p.Y));
                    }

                    if (chkList.Count == 0)
                    {
                        MessageHelper.ShowError(ResourceStrings.GetString(55369));
                        return false;
                    }
                }
                remove = true;
                return true;
            }
            catch (Exception ex)
            {
                // Any failure while opening, parsing or projecting ends here, and the method
                // returns false.
                MessageHelper.ShowError(ResourceStrings.GetString(55341), ex.Message);
            }
        }
        return false;
    }

    /// <summary>
    /// Searches depth-first. A collection returns the first non-null result from its children in
    /// order, and because Select is lazy, later children are never visited. A feature returns its
    /// shape only if that is a Geometry. Null and other nodes give null.
    /// </summary>
    Geometry FindGeometry(GeometryNode geom)
    {
        switch (geom)
        {
            case GeometryCollection t://Multi Geom
                return t.Children.Select(FindGeometry).FirstOrDefault(s => s != null);
            case GeometryFeature s://Geom
                if(s.Shape is Geometry p)return p;
                break;
        }
        return null;
    }
    void OnExitClick(object sender, EventArgs e)
    {
        this.Close(false);
    }
}
