using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using Xunit;

namespace ZalriZo.Tests.ZalriZo
{
    /// <summary>
    /// Time-segment editing from the program's start: the palette tool adds a
    /// segment, and a segment chosen in the list is edited with the range slider.
    /// </summary>
    [Collection("AppState2")]
    public class SegmentEditTests : IDisposable
    {
        private readonly ProgramRun run = new ProgramRun();

        public SegmentEditTests()
        {
            run.MakeProject();
        }

        public void Dispose() => run.Dispose();

        private void Key(Keys key) =>
            typeof(MainForm).GetMethod("HandleShortcut", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(run.Main, new object[] { key });

        [Fact]
        public void The_palette_tool_adds_a_segment_and_a_listed_one_is_edited_with_the_slider()
        {
            run.Run(() => run.Do(() =>
            {
                // A taller window leaves the list room below the edit's detail panel.
                run.Main.ClientSize = new Size(1280, 1000);
                var list = ProgramRun.Field<CellGridView>(run.Main, "segmentListPanel");
                var grid = ProgramRun.Field<C1FlexGrid>(list, "grid");

                // The new segment follows the last one (8 s): start on 0.1 s later, end 0.1 s after
                // the start, 0.1 s further, confirm.
                ProgramRun.Click(run.Command("c1Command33"));
                foreach (Keys key in new[] { Keys.Right, Keys.Return, Keys.Right, Keys.Return, Keys.Return })
                    Key(key);
                SegmentRange added = AppState2.Locale.Segments.Items[2];
                Assert.Equal(ProgramRun.T0 + 81000000L, added.StartTicks);
                Assert.Equal(ProgramRun.T0 + 83000000L, added.EndTicks);
                Assert.Equal(3, grid.Rows.Count);
                Assert.Equal(3, ProgramRun.SavedSegments(run.Folder));

                // Escape drops the next new segment and ends the tool; the second row is then chosen
                // and opened from the list's tool bar, and the slider's start thumb moved to the
                // first sample.
                Key(Keys.Escape);
                grid.Row = 1;
                ProgramRun.Click(ProgramRun.Field<C1Command>(list, "collapseCommand"));
                ProgramRun.Field<C1RangeSlider>(ProgramRun.Field<RangeSliderPanel>(run.Main, "rangeSliderPanel"), "c1RangeSliderFilter").LowerValue = 0.0;
                ProgramRun.Click(ProgramRun.Field<C1Command>(ProgramRun.Field<ActionBarControl>(list, "detailPanel"), "_c1CommandView"));
                Assert.Equal(ProgramRun.T0, AppState2.Locale.Segments.Items[1].StartTicks);
                Assert.Equal(ProgramRun.T0, SegmentList.LoadFromFolder(run.Folder).Items[1].StartTicks);
                Assert.False(AppState2.Tracker.Visible);
            }));
        }
    }
}
