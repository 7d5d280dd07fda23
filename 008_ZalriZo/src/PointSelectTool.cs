/*
 * Drives a three-stage pick on the CAD control. In Default the nearest hovered index becomes
 * startIndex, in Start it becomes endIndex, and in Poly the hovered entry of the point list
 * becomes polyIndex. Right-click steps back one stage or removes one point. Double-click in Poly
 * passes both section ranges and the point list to a modeless dialog. While that dialog is
 * visible, right-click, double-click and mouse moves are ignored. UpdateGuide keeps the button bar
 * message in line with the stage.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using EditModel = SampleLine;

partial class PointSelectTool : CadToolBase
{
	internal bool IsHoverAvailable
	{
		get{ return isHoverAvailable; }
	}

    /// <summary>
    /// Each right-click undoes one unit of work. Poly removes a point while any remain and
    /// otherwise returns to Start. Start clears startIndex and returns to Default, and Default
    /// closes the tool.
    /// </summary>
    protected override void OnCadRClick(object sender, global::CadMouseEventArgs e)
    {
            base.OnCadRClick(sender, e);
            if (!dialog.Visible)
            {
                switch(step)
                {
                    case Step.Default:
                        this.Close(false);
                        break;

                    case Step.Start:
                        startIndex = -1;
                        step = Step.Default;//両断面の位置を選択するに戻す
                        break;

                    case Step.Poly:
                        // polyIndex is the point hovered in OnMouseMove. It is reset after removal
                        // because the later indices shift, and the break keeps the step at Poly.
                        if (polyIndex!=-1)
                        {
                            chkApolyList.RemoveAt(polyIndex);
                            polyIndex = -1;
                            break;
                        }
                        if (chkApolyList.Count>0)
                        {
                            chkApolyList.RemoveAt(chkApolyList.Count-1);
                            break;
                        }
                        // Only with an empty list does Poly fall back to Start, and the end pick
                        // is cleared then.
                        endIndex = -1;
                        step = Step.Start;
                        break;
                }
                // Redraw and guide refresh follow every right-click handled here, so the button
                // bar matches the new step.
                base.m_ctrl.RedrawOverride();
                UpdateGuide();
            }
        }
     

    protected override void OnCadLDoubleClick(object sender, global::CadMouseEventArgs e)
    {
        base.OnCadLDoubleClick(sender, e);
        if (!dialog.Visible)
        {
            // The dialog needs at least one point, so a double-click with an empty list does
            // nothing.
            if (step == Step.Poly)
            {
                if (chkApolyList.Count > 0)
                {
                    ShowSectionDialog();
                }
            }
        }
    }
    protected override void OnMouseMove(object sender, global::CadMouseEventArgs e)
    {
        base.OnMouseMove(sender, e);
        if (!dialog.Visible)
        {
            switch (step)
            {
                case Step.Default:
                    {
                        // The stored index changes, and a redraw happens, only when the nearest
                        // result differs. Moving within the same candidate causes no repaint.
                        int num = FindNearestIndex(-1);
                        if (this.startIndex == num)
                            break;
                        this.startIndex = num;
                        base.m_ctrl.RedrawOverride();
                        break;
                    }
                case Step.Start:
                    {
                        // Here the search gets startIndex as its argument, whereas Default passes
                        // -1.
                        int num = FindNearestIndex(this.startIndex);
                        if (this.endIndex == num)
                            break;
                        this.endIndex = num;
                        base.m_ctrl.RedrawOverride();
                        break;
                    }
                case Step.Poly:
                    {
                        // With no points there is nothing to hover, so polyIndex is left as it is.
                        if (chkApolyList.Count > 0)
                        {
                            int num = FindNearestPolyIndex();
                            if (num != polyIndex)
                            {
                                polyIndex = num;
                                base.m_ctrl.RedrawOverride();
                            }
                        }
                        break;
                    }
            }
        }
    }
    /// <summary>
    /// Clears only the hover index that belongs to the current step, and redraws only if it was
    /// set. Unlike the other handlers, this runs even while the dialog is visible.
    /// </summary>
    protected override void OnMouseLeave(object sender, EventArgs e)
    {
        base.OnMouseLeave(sender, e);
        switch (step)
        {
            case Step.Default:
                if (this.startIndex == -1)
                    break;
                this.startIndex = -1;
                base.m_ctrl.RedrawOverride();
                break;
            case Step.Start:
                if (this.endIndex == -1)
                    break;
                this.endIndex = -1;
                base.m_ctrl.RedrawOverride();
                break;
            case Step.Poly:
                if (polyIndex == -1)
                    break;
                this.polyIndex = -1;
                base.m_ctrl.RedrawOverride();
                break;
        }
    }
    void OnCloseClick(object sender, EventArgs e)
    {
        this.Close(false);
    }
    void OnDialogHidden(object sender, EventArgs e)
    {
        // Focus goes back to the main form before the dialog hides, and the redraw then shows the
        // view without it.
        AppState2.MainForm.Activate();
        dialog.Hide();
        base.m_ctrl.RedrawOverride();
    }
    void ShowSectionDialog()
    {
            // Each range uses the start and end ticks at one index of sectionStarts and
            // sectionEnds. Both startIndex and endIndex must be valid there, because -1 would
            // throw.
            dialog.LoadItems(new SegmentRange(true, sectionStarts[startIndex].Ticks, sectionEnds[startIndex].Ticks), new SegmentRange(true, sectionStarts[endIndex].Ticks, sectionEnds[endIndex].Ticks), chkApolyList);//ダイアログ内にデータ渡し
            // Show is modeless, with the main form as owner, so the tool keeps receiving mouse
            // events; this is why the handlers check dialog.Visible.
            dialog.Show(AppState2.MainForm);//ダイアログ表示
    }
    void UpdateGuide()
    {
        // Message and slot 0 to 3 match Default, Start, Poly with no points, and Poly with points.
        switch (step)
        {
            case Step.Default:
                this.buttonBar.SetMessage(0);
                this.buttonBar.SetActive(0, false);
                break;

            case Step.Start:
                this.buttonBar.SetMessage(1);
                this.buttonBar.SetActive(1, false);
                break;

            case Step.Poly:
                if (chkApolyList.Count == 0)
                {
                    this.buttonBar.SetMessage(2);
                    this.buttonBar.SetActive(2, false);
                }
                else
                {
                    this.buttonBar.SetMessage(3);
                    this.buttonBar.SetActive(3, false);
                }
                break;
        }
    }
    /// <summary>
    /// Replaces the point list with rows from a CSV file the user picks. It returns false on
    /// cancel, on an empty file, or when no point ends up in the list.
    /// </summary>
    bool LoadFromCsv()
    {
        using (var open = new OpenFileDialog())
        {
            string ext = ResourceStrings.GetString(56225);
            open.DefaultExt = ext;
            open.Filter = ResourceStrings.GetString(56253);
            if (open.ShowDialog(AppState2.MainForm) != DialogResult.OK)
                return false;
            try
            {
                var texts = File.ReadAllLines(open.FileName);
                // An empty file returns before the list is cleared, so the existing points are
                // kept.
                if (texts.Length < 1)
                {
                    MessageHelper.ShowError(ResourceStrings.GetString(56223));
                    return false;
                }

                chkApolyList.Clear();
                for (int i = 0; i < texts.Length; i++)
                {
                    // Each line is split on commas, and extra fields are ignored. A line with
                    // fewer than two fields, or whose first two fields fail to parse in the
                    // current culture, is skipped silently.
                    var items = texts[i].Split(new char[] { ',' });
                    if (items.Length >= 2
                        && double.TryParse(items[0], out double x) && double.TryParse(items[1], out double y))
                    {
                        // The first column is x and the second y, but EditModel takes (y, x): the
                        // line "10.5,20" adds EditModel(20, 10.5).
                        chkApolyList.Add(new EditModel(y, x));
                        // Parsing stops after the ninth valid point, and later lines are ignored.
                        if (chkApolyList.Count >= 9) break;
                    }
                }

            }
            catch (Exception ex)
            {
                MessageHelper.ShowError(ResourceStrings.GetString(56223), ex.Message);
            }
        }
        // Reached after success or after a caught exception. A list left empty gets its own error
        // and false.
        if (chkApolyList.Count == 0)
        {
          MessageHelper.ShowError(ResourceStrings.GetString(56184));
            return false;

        }
      return true;
    }
    void OnExitClick(object sender, EventArgs e)
    {
        this.Close(false);
    }
    sealed partial class ArrowGlyph : IDisposable
    {
        internal ArrowGlyph()
        {
            path = new GraphicsPath();
            // Eight points outline a bar 6 wide from y -20 to 20, plus a triangle whose flat side
            // lies at x -14 and whose tip touches the bar at (-3, 0).
            path.AddPolygon(new Point[]{
                    new Point(-14,-12),
                    new Point(-3, 0),
                    new Point(-3, -20),
                    new Point(3, -20),
                    new Point(3, 20),
                    new Point(-3, 20),
                    new Point(-3, 0),
                    new Point(-14, 12)});
        }
        public void Dispose()
        {
            if (path != null)
            {
                path.Dispose();
            }
            // Nulling path makes a second Dispose do nothing.
            path = null;
        }
    }

}
