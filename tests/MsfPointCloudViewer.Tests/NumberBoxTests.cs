/*
 * Checks that the cross section command, given a line picked across a grid of points, follows a
 * width typed into its emptied box: the shown section changes as soon as the text is set, and
 * Enter makes the width the command's own.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Msf.Geometry;
using MsfPointCloudViewer.Commands;
using TelneTo.UI;
using Xunit;
using TelneToCommands = CommandStack;

namespace MsfPointCloudViewer.Tests
{
    /// <summary>
    /// A number typed into the cross section's emptied width box.
    /// </summary>
    public partial class ViewerTests
    {
        [Fact]
        public void CrossSection_TakesAWidthTypedIntoTheEmptiedBox()
        {
            // 121 points, one for each whole x and y from 0 to 10, all at z 0.
            var lines = from x in Enumerable.Range(0, 11) from y in Enumerable.Range(0, 11) select x + " " + y + " 0";
            MainView view = Open(lines.ToArray());
            var cmd = new CmdShowCrossSection();
            Field<TelneToCommands>(view, "commandStack").ReplaceCommand(cmd);
            // The ends are projected from world to screen so that the picks land at x 1.5 and x
            // 8.5 along y 5.
            PointF a = ViewCanvas.ToScreen(view.Camera, new Point3(1.5, 5, 0));
            PointF b = ViewCanvas.ToScreen(view.Camera, new Point3(8.5, 5, 0));
            cmd.PickAt((int)Math.Round(a.X), (int)Math.Round(a.Y));
            cmd.PickAt((int)Math.Round(b.X), (int)Math.Round(b.Y));
            var box = Field<MDoubleEdit>(cmd, "doubleEdit1");
            // Emptied first, as a user clearing the box would, before the new number is set.
            box.Text = "";
            box.Text = "5";
            // y 3 to 7 for x 2 to 8.
            Assert.Equal(35, Field<CrossSectionView>(cmd, "_lbParallelCrossSectionXorY").VertexCount);
            // OnKeyDown is protected on Control, so Enter is raised on the box through reflection.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
            Assert.Equal(5, cmd.SectionWidth);
            Field<TelneToCommands>(view, "commandStack").PopCommand();
        }
    }
}
