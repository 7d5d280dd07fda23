using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ZalriZo.Tests.ZalriZo
{
    /// <summary>
    /// The check-point window's grids as the user works them: the first check point
    /// shown on opening, and a tick clicked in the point grid.
    /// </summary>
    public partial class StatisticsTests
    {
        [Fact]
        public void The_statistics_window_shows_the_first_check_point_on_opening_and_a_clicked_tick_leaves_its_point_out()
        {
            Assert.True(ProjectFileDialogs.SaveProject(Path.Combine(dir, "survey.tdotproj")));
            try
            {
                Import().dgy(Path.Combine(AppState2.AppPaths.gxv, ResourceStrings.fzy(33116)));
                using (var viewer = new IRedrawable())
                using (var form = new MainForm2(viewer))
                {
                    form.Show();
                    Assert.Equal(new[] { "3", "0.100" }, new[] { "label649", "label370" }.Select(n => Label(form, n)));

                    // A click on the tick of the first point (height 10.3, the nearest).
                    var grid = (DataGridView)form.Controls.Find("flexGrid2", true)[0];
                    var cell = grid.GetCellDisplayRectangle(0, 0, false);
                    var click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
                    foreach (string step in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                        typeof(DataGridView).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { click });
                    Assert.Equal(new[] { "2", "0.000" }, new[] { "label649", "label370" }.Select(n => Label(form, n)));
                }
            }
            finally
            {
                AppState2.Locale.Reset(false);
            }
        }
    }
}
