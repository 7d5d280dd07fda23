/*
 * Drives the viewer end to end through a shown MainView that is registered as AppHub.MainWindow,
 * with points imported from ASCII files written to a temporary folder for each test. Results are
 * checked in two ways: by reading pixels of a capture, or by reading private fields and properties
 * through reflection. Commands are installed on the view's private "commandStack" with
 * ReplaceCommand and fed screen positions that ViewCanvas.ToScreen computes from world points.
 * They are then removed with PopCommand. Dispose closes any view opened by Open and deletes the
 * folder with everything the test wrote.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Msf.Geometry;
using MsfPointCloudViewer;
using MsfPointCloudViewer.Commands;
using Xunit;
using TelneToCommands = CommandStack;

namespace MsfPointCloudViewer.Tests
{
    /// <summary>
    /// The viewer's jobs, each through its main view as Program.Main makes it.
    /// </summary>
    public partial class ViewerTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID in "N" form gives each test instance its own folder, so tests never share
        /// files.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "h9viewer" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Assigned only by Open, so it stays null in tests that never call Open, and Dispose then
        /// only deletes the folder.
        /// </summary>
        private MainView m_view;

        public ViewerTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            if (m_view != null)
            {
                m_view.Close();
                m_view.Dispose();
            }
            // The recursive delete also removes files the tests wrote there, such as points.txt,
            // capture.png and the layer files.
            Directory.Delete(m_dir, true);
        }

        /// <summary>Opens the main view as the program's start does, with the given ASCII points.</summary>
        private MainView Open(params string[] lines)
        {
            // The fixed 200 x 200 client area keeps the drawing area, and with it the screen
            // positions the tests compute, the same on every run.
            m_view = new MainView { ClientSize = new Size(200, 200) };
            // Registered before the import, because ImportFiles takes only file paths, and the
            // tests afterwards read the imported points from this view.
            AppHub.MainWindow = m_view;
            m_view.Show();
            // All lines go into one points.txt; the refusal test uses the same content under a
            // .bin extension.
            string file = Path.Combine(m_dir, "points.txt");
            File.WriteAllLines(file, lines);
            Assert.True(CmdImportPoints.ImportFiles(new[] { file }));
            return m_view;
        }

        /// <summary>
        /// Looks at the 3 x 3 block around the truncated position, so a mark one pixel off still
        /// counts. For example, p = (10.7, 20.2) tests columns 9 to 11 and rows 19 to 21. A pixel
        /// counts as drawn when its brightness (0 to 1) is below 0.9. Neighbours outside the bitmap
        /// are skipped, so a position off the image reads as not drawn.
        /// </summary>
        private static bool IsDrawn(Bitmap bmp, PointF p)
        {
            for (int dx = -1; dx <= 1; dx++)
                for (int dy = -1; dy <= 1; dy++)
                {
                    int x = (int)p.X + dx, y = (int)p.Y + dy;
                    if (x >= 0 && y >= 0 && x < bmp.Width && y < bmp.Height && bmp.GetPixel(x, y).GetBrightness() < 0.9f)
                        return true;
                }
            return false;
        }

        /// <summary>
        /// Runs the real entry point, which blocks until its window closes; an Idle handler inside
        /// that loop does the checking and closes the window.
        /// </summary>
        [Fact]
        public void ProgramMain_OpensTheMainViewAndEndsWhenItCloses()
        {
            // Cleared so the handler waits for the window that Main creates, not one left over
            // from another test.
            AppHub.MainWindow = null;
            Size captured = Size.Empty;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                MainView shown = AppHub.MainWindow;
                if (shown == null || !shown.Visible)
                    return;
                // The handler unsubscribes before acting, so it captures and closes exactly once.
                Application.Idle -= idle;
                using (Bitmap bmp = shown.GLView.GetCapture())
                    captured = bmp.Size;
                shown.Close();
            };
            Application.Idle += idle;
            // Invoking with no arguments works only because the entry point takes no parameters.
            typeof(MainView).Assembly.EntryPoint.Invoke(null, null);
            Assert.True(AppHub.MainWindow.IsDisposed);
            // The capture taken while the window was shown must match the GL view's client size,
            // so it covers the whole control.
            Assert.Equal(AppHub.MainWindow.GLView.ClientSize, captured);
        }

        [Fact]
        public void ImportedAsciiPoints_ShowInTheSavedCapture()
        {
            // The head names the columns, so the first column is the point number.
            MainView view = Open("[N,X,Y,Z,I,N,T,E,N,S,I,T,Y]", "1 0 0 0 10", "2 10 0 1 20", "3 0 10 2 30", "4 10 10 3 40");
            // The fourth line "4 10 10 3 40" gives (10, 10, 3): its leading number and its
            // trailing intensity are not part of the position.
            Assert.Equal(new Point3(10, 10, 3), view.Points.Points[3]);
            string png = Path.Combine(m_dir, "capture.png");
            view.SaveCapture(png);
            using (var bmp = new Bitmap(png))
            {
                foreach (Point3 p in view.Points.Points)
                    Assert.True(IsDrawn(bmp, ViewCanvas.ToScreen(view.Camera, p)));
                // (5, 5, 0) lies in the middle of the four points, where nothing is drawn, so a
                // uniformly dark capture would fail.
                Assert.False(IsDrawn(bmp, ViewCanvas.ToScreen(view.Camera, new Point3(5, 5, 0))));
            }
        }

        [Fact]
        public void ImportFiles_RefusesAFileOfNoOfferedFormat()
        {
            // Opening and importing a valid file first means the refusal below can come only from
            // the extension.
            Open("0 0 0");
            string other = Path.Combine(m_dir, "points.bin");
            File.WriteAllText(other, "0 0 0");
            Assert.False(CmdImportPoints.ImportFiles(new[] { other }));
        }

        /// <summary>
        /// Reads the command's private _infoTexts object, then the named public property on it,
        /// which holds the text shown for that item.
        /// </summary>
        private static string Text(CmdMeasureTwoPoints cmd, string name)
        {
            object texts = typeof(CmdMeasureTwoPoints).GetField("_infoTexts", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cmd);
            return (string)texts.GetType().GetProperty(name).GetValue(texts);
        }

        [Fact]
        public void MeasureTwoPoints_ShowsDistanceAndDifferencesOfThePickedPoints()
        {
            MainView view = Open("0 0 0", "3 4 12", "6 8 1");
            var cmd = new CmdMeasureTwoPoints();
            // Installing the command through the view's own stack makes the picks run as they
            // would for the user.
            Field<TelneToCommands>(view, "commandStack").ReplaceCommand(cmd);
            PointF a = ViewCanvas.ToScreen(view.Camera, new Point3(0, 0, 0));
            PointF b = ViewCanvas.ToScreen(view.Camera, new Point3(3, 4, 0));
            cmd.PickAt((int)a.X, (int)a.Y);
            Assert.Equal("1", Text(cmd, "Point"));
            Assert.Equal("", Text(cmd, "SegmentLength"));
            // A pick far outside the 200 x 200 view hits no point; the "2" below shows that the
            // miss neither counts nor resets the first pick.
            cmd.PickAt(1000, 1000);
            // b is projected at z 0, and the pick is 2 pixels off it, yet the segment below is
            // that to (3, 4, 12). So the pick tolerates small offsets, and screen position here
            // does not depend on z.
            cmd.PickAt((int)b.X + 2, (int)b.Y - 2);
            Assert.Equal("2", Text(cmd, "Point"));
            // sqrt(3² + 4² + 12²) = 13, and Dh is the horizontal part sqrt(3² + 4²) = 5, both
            // shown with three decimals.
            Assert.Equal("13.000", Text(cmd, "SegmentLength"));
            Assert.Equal(new[] { "3.000", "4.000", "12.000", "5.000", "240.000" },
                new[] { "Dx", "Dy", "Dz", "Dh", "Dl" }.Select(n => Text(cmd, n)));
            // Popping the command also disposes it, as the next assertion checks.
            Field<TelneToCommands>(view, "commandStack").PopCommand();
            Assert.True(cmd.IsDisposed);
        }

        [Fact]
        public void CrossSection_ShowsThePointsWithinItsWidth()
        {
            // An 11 x 11 grid of x and y from 0 to 10, with z = x * y mod 3.
            var lines = from x in Enumerable.Range(0, 11) from y in Enumerable.Range(0, 11) select x + " " + y + " " + (x * y % 3);
            MainView view = Open(lines.ToArray());
            var cmd = new CmdShowCrossSection();
            Field<TelneToCommands>(view, "commandStack").ReplaceCommand(cmd);
            // Width 2.2 reaches 1.1 on each side of the line y = 5, so rows 4 to 6 are inside, and
            // x 2 to 8 lie between the ends at 1.5 and 8.5.
            cmd.SectionWidth = 2.2;
            PointF a = ViewCanvas.ToScreen(view.Camera, new Point3(1.5, 5, 0));
            PointF b = ViewCanvas.ToScreen(view.Camera, new Point3(8.5, 5, 0));
            // Positions are rounded to the nearest pixel, not truncated, so the picked line lands
            // as close as possible to y = 5.
            cmd.PickAt((int)Math.Round(a.X), (int)Math.Round(a.Y));
            cmd.PickAt((int)Math.Round(b.X), (int)Math.Round(b.Y));
            // y 4, 5 and 6 for x 2 to 8.
            Assert.Equal(21, Field<CrossSectionView>(cmd, "_lbParallelCrossSectionXorY").VertexCount);
            // Changing the width after both picks updates the section at once: 0.5 keeps only row
            // 5, which gives 7 points.
            cmd.SectionWidth = 0.5;
            Assert.Equal(7, Field<CrossSectionView>(cmd, "_lbParallelCrossSectionXorY").VertexCount);
            Field<TelneToCommands>(view, "commandStack").PopCommand();
        }

        [Fact]
        public void LayerImport_ListsTheLayersWhoseFilesExist()
        {
            // Rows are tab-separated; there is no Layer2.las for the third row.
            File.WriteAllLines(Path.Combine(m_dir, "LayerList.dat"), new[] { "Roads\tLane\t1", "Roads\tCurb\t0", "Trees\tOak\t1" });
            File.WriteAllText(Path.Combine(m_dir, "Layer0.las"), "");
            File.WriteAllText(Path.Combine(m_dir, "Layer1.las"), "");
            using (var dialog = new FormImportBaseProLayers(m_dir))
            {
                // Roads appears once for its two rows, and nothing comes from the Trees row, whose
                // file does not exist. The layers are read from the private m_layers through a
                // non-public Name property.
                Assert.Equal(new[] { "Roads", "Lane", "Curb" }, Field<System.Collections.IEnumerable>(dialog, "m_layers").Cast<object>().Select(layer => (string)layer.GetType().GetProperty("Name", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(layer)));
                // Only Layer0.las is checked: its row (Lane) ends in 1, while Curb's row ends in
                // 0.
                Assert.Equal(new[] { Path.Combine(m_dir, "Layer0.las") }, dialog.CheckedFiles);
            }
        }

        /// <summary>
        /// Reads a private instance field declared on the object's runtime class; a private field
        /// of a base class is not found. An unknown name makes GetField return null, and the
        /// following GetValue call then throws.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        [Fact]
        public void OptionsForm_WritesBackTheChoiceOnOkOnly()
        {
            using (var form = new OptionsForm())
            {
                form.Show();
                var combo = Field<C1.Win.C1Input.C1ComboBox>(form, "comboBoxFrame");
                // Changing the combo box alone leaves SelectedIndex unchanged.
                combo.SelectedIndex = 2;
                Assert.Equal(0, form.SelectedIndex);
                // OK copies the combo choice into SelectedIndex and sets DialogResult.
                Field<C1.Win.C1Input.C1Button>(form, "buttonOk").PerformClick();
                Assert.Equal(2, form.SelectedIndex);
                Assert.Equal(DialogResult.OK, form.DialogResult);
                // Restoring defaults resets only the combo box; SelectedIndex keeps 2 until OK is
                // pressed again.
                Field<C1.Win.C1Input.C1Button>(form, "buttonDefaultRecover").PerformClick();
                Assert.Equal(0, combo.SelectedIndex);
                Assert.Equal(2, form.SelectedIndex);
            }
        }

        [Fact]
        public void ViewSettingsPanel_EnablesTheRangeRowOnlyForStretchedColours()
        {
            // The settings come from the shared AppHub.Services, so the test sets Normal first and
            // puts it back afterwards for other tests.
            DrawSettings vs = AppHub.Services.ViewSettings;
            vs.ColorType = Overlay.Normal;
            using (var panel = new PanelViewSettings())
            {
                panel.Show();
                var layout = Field<PropertyGrid>(panel, "m_panelLayout");
                Control[] range = layout.FindControlsByName("ColorTypeStretchRange");
                Assert.False(range[0].Enabled);
                ((CheckBox)layout.FindControlByName("ColorTypeStretch")).Checked = true;
                Assert.Equal(Overlay.Stretch, vs.ColorType);
                Assert.False(((CheckBox)layout.FindControlByName("ColorTypeNormal")).Checked);
                Assert.True(range[0].Enabled);
            }
            vs.ColorType = Overlay.Normal;
        }
    }
}
