/*
 * Clicks ToolStripButtons assigned to MapToolbar slots and checks what the clicks do to the
 * CameraController's cameras. Bench builds a shown form with a docked canvas and strip, points the
 * controller at the canvas with a 400x300 planar range, and then hands the controller and canvas
 * to the toolbar. Each test adds fresh buttons to the strip, assigns them to toolbar properties,
 * and uses PerformClick to drive zoom, rotation, panning and camera-type switching.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace ZalriZo.Tests.Map
{
    // libgdiplus draws text through pango, which crashes when two threads draw at once.
    [Collection("MapCanvas")]
    public class MapToolbarTests
    {
        /// <summary>
        /// Disposing the form also disposes the canvas and strip it holds.
        /// </summary>
        sealed class Bench : System.IDisposable
        {
            public readonly Form Form = new Form { ClientSize = new Size(200, 150) };
            public readonly MapCanvas Canvas = new MapCanvas { Dock = DockStyle.Fill };
            public readonly CameraController Controller = new CameraController();
            public readonly MapToolbar Toolbar = new MapToolbar();
            public readonly ToolStrip Strip = new ToolStrip { Dock = DockStyle.Top };

            public Bench()
            {
                Form.Controls.Add(Canvas);
                Form.Controls.Add(Strip);
                // The form is shown before the controller and toolbar are wired, so the canvas
                // already has its docked size when the cameras use it.
                Form.Show();
                Application.DoEvents();
                Controller.View = Canvas;
                Controller.Planar.Range = new Msf.Geometry.Rectangle(0, 0, 400, 300);
                Toolbar.MapView = Controller;
                Toolbar.Overlay = Canvas;
            }

            public ToolStripButton Button()
            {
                var button = new ToolStripButton();
                // Each button sits on the shown strip, so it lives on the form like a real toolbar
                // item.
                Strip.Items.Add(button);
                return button;
            }

            public void Dispose() => Form.Dispose();
        }

        [Fact]
        public void Buttons_ZoomAllViewRotateNorthUpAndPan_DriveTheActiveCamera()
        {
            using (var bench = new Bench())
            {
                var t = bench.Toolbar;
                ToolStripButton all = bench.Button(), zoomIn = bench.Button(), zoomOut = bench.Button(),
                    rotate = bench.Button(), north = bench.Button(), panRight = bench.Button();
                t.AllViewButton = all; t.ZoomInButton = zoomIn; t.ZoomOutButton = zoomOut;
                t.CameraType = rotate; t.NorthUpButton = north; t.PanRightButton = panRight;
                ZoomCamera camera = bench.Controller.Planar;
                // The strip docked at the top takes part of the 150 px height, so the real canvas
                // size is read rather than assumed.
                int w = bench.Canvas.ClientSize.Width, h = bench.Canvas.ClientSize.Height;

                all.PerformClick();
                Assert.Equal(200, camera.CenterX, 9);
                Assert.Equal(150, camera.CenterY, 9);
                // AllView fits the whole range, so zoom is the larger units-per-pixel ratio; for
                // example w = 200 and h = 125 give max(2, 2.4) = 2.4.
                double fit = System.Math.Max(400.0 / w, 300.0 / h);
                Assert.Equal(fit, camera.Zoom, 9);

                zoomIn.PerformClick();
                // Zoom in divides by 1.2 and zoom out multiplies by 1.2, bringing the zoom back to
                // fit.
                Assert.Equal(fit / 1.2, camera.Zoom, 9);
                zoomOut.PerformClick();
                Assert.Equal(fit, camera.Zoom, 9);

                rotate.PerformClick();
                // One click of the rotate button turns the camera by 5 degrees, and north-up
                // resets it to 0.
                Assert.Equal(5, camera.Rotation, 9);
                north.PerformClick();
                Assert.Equal(0, camera.Rotation, 9);

                panRight.PerformClick();
                // Pan right moves the centre by a tenth of the view width in world units, for
                // example 200 * 2.4 * 0.1 = 48.
                Assert.Equal(200 + w * fit * 0.1, camera.CenterX, 6);
            }
        }

        [Theory]
        [InlineData(1, CameraKind.Globe)]
        [InlineData(2, CameraKind.Orbit)]
        [InlineData(3, CameraKind.Zoom)]
        public void CameraTypeButton_SwitchesTheCamera_KeepingTheViewCentre(int index, CameraKind kind)
        {
            using (var bench = new Bench())
            {
                // Button 0 is the planar camera, and the data rows switch to the other three
                // kinds.
                var types = new[] { bench.Button(), bench.Button(), bench.Button(), bench.Button() };
                bench.Toolbar.CameraTypeAButton = types[0];
                bench.Toolbar.CameraTypeBButton = types[1];
                bench.Toolbar.CameraTypeCButton = types[2];
                bench.Toolbar.CameraTypeDButton = types[3];
                CameraChangedEventArgs change = null;
                bench.Controller.ViewChanged += (s, e) => change = e;
                bench.Controller.Planar.AllView();
                // After AllView the centre is (200, 150), so this move puts it at (170, 162), the
                // point checked at the end.
                bench.Controller.Planar.Move(-30, 12);

                types[index].PerformClick();

                Assert.Equal(kind, bench.Controller.CameraType);
                Assert.Equal(CameraKind.Planar, change.FromCamera);
                // The clicked type button becomes checked and the planar one is unchecked.
                Assert.True(types[index].Checked);
                Assert.False(types[0].Checked);
                // Back on the planar camera, the centre is where the other camera kept it, whatever
                // the idle planar camera held.
                bench.Controller.Planar.Move(100, 100);
                // Without the carry-over, the idle planar move would leave the centre at (270,
                // 262) rather than (170, 162).
                types[0].PerformClick();
                Assert.Equal(170, bench.Controller.Planar.CenterX, 6);
                Assert.Equal(162, bench.Controller.Planar.CenterY, 6);
            }
        }
    }
}
