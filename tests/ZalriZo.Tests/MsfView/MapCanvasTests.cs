/*
 * Drives map controls by building raw Windows mouse messages and passing them straight to the
 * control's WndProc by reflection, then checks the camera state that results. Send packs the
 * coordinates into the message, and Drag uses Send to make a full left-button drag. Each test
 * builds a 200x150 form, shows it and pumps the message queue before sending anything, so the
 * canvas has a handle and its docked size. The tests cover the MsfViewControl's own navigator, a
 * CameraController used as a LayeredCanvas mode, and a MouseNavigator on an orbit camera.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ZalriZo.Tests.Map
{
    // libgdiplus draws text through pango, which crashes when two threads draw at once.
    [Collection("MapCanvas")]
    public class MapCanvasTests
    {
        /// <summary>
        /// Win32 message ids; for WM_MOUSEWHEEL the wheel delta rides in the high word of wParam.
        /// </summary>
        const int WM_MOUSEMOVE = 0x200, WM_LBUTTONDOWN = 0x201, WM_LBUTTONUP = 0x202, WM_MOUSEWHEEL = 0x20A;

        internal static void Send(Control control, int msg, int wParam, int x, int y)
        {
            // lParam holds y in the high 16 bits and x in the low 16, so (100, 75) becomes (75 <<
            // 16) | 100; masking x stops a negative x from overwriting the y half.
            var m = Message.Create(control.Handle, msg, (IntPtr)wParam, (IntPtr)((y << 16) | (x & 0xFFFF)));
            // WndProc is protected, so reflection reaches it, and the message is handled at once
            // without going through the message queue.
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { m });
        }

        /// <summary>
        /// Sends a button-down at the start, four moves in equal steps, then a button-up at the end
        /// point, so handlers that work per move see several deltas.
        /// </summary>
        internal static void Drag(Control control, int x1, int y1, int x2, int y2)
        {
            Send(control, WM_LBUTTONDOWN, 1, x1, y1);
            // Integer steps: from 100 to 140 the moves land on 110, 120, 130 and 140, so the last
            // move already reaches the end point before the button-up.
            for (int step = 1; step <= 4; step++)
                Send(control, WM_MOUSEMOVE, 1, x1 + (x2 - x1) * step / 4, y1 + (y2 - y1) * step / 4);
            Send(control, WM_LBUTTONUP, 0, x2, y2);
        }

        [Fact]
        public void MsfViewControl_WheelZoomsAndLeftDragPans_ThroughItsNavigator()
        {
            using (var form = new Form { ClientSize = new Size(200, 150) })
            {
                var view = new MsfViewControl { Dock = DockStyle.Fill };
                form.Controls.Add(view);
                form.Show();
                // Show creates the handles and DoEvents lets docking size the canvas before any
                // message is sent.
                Application.DoEvents();
                var canvas = (MapCanvas)view.Controls[0];
                ZoomCamera camera = view.Camera;
                Assert.Same(view.CameraAction, canvas.Action);

                // Wheel messages carry screen coordinates, unlike move and button messages, hence
                // the PointToScreen conversion of the canvas centre.
                Point screen = canvas.PointToScreen(new Point(100, 75));
                // 120 << 16 is one forward notch, and the assert expects a single notch to leave
                // the zoom at 1/1.2.
                Send(canvas, WM_MOUSEWHEEL, 120 << 16, screen.X, screen.Y);
                Assert.Equal(1 / 1.2, camera.Zoom, 9);

                // The map follows the mouse: dragging 40 px right and 20 px down moves the centre
                // 40 px left and 20 px up in world units.
                Drag(canvas, 100, 75, 140, 95);
                // At 1/1.2 world units per pixel, 40 px is 33.3 units, so the centre ends at
                // -40/1.2 on x and +20/1.2 on y.
                Assert.Equal(-40 / 1.2, camera.CenterX, 6);
                Assert.Equal(20 / 1.2, camera.CenterY, 6);
                // MouseLocation reports the client point of the last message, the button-up at
                // (140, 95).
                Assert.Equal(new Point(140, 95), view.MouseLocation);
            }
        }

        [Fact]
        public void LayeredCanvas_LeftDragThroughDragTool_PansTheZoomCamera()
        {
            using (var form = new Form { ClientSize = new Size(200, 150) })
            {
                var canvas = new LayeredCanvas { Dock = DockStyle.Fill };
                form.Controls.Add(canvas);
                var controller = new CameraController { View = canvas };
                controller.CameraType = CameraKind.Zoom;
                canvas.Mode = controller;
                form.Show();
                Application.DoEvents();
                // The range is set after the form is shown, so AllView fits 400x300 world units
                // into the real 200x150 canvas: 2 units a pixel, centre (200, 150).
                controller.Zoom.Range = new Msf.Geometry.Rectangle(0, 0, 400, 300);
                controller.Zoom.AllView();

                // 400 world units over 200 px: the 30 px drag right moves the centre 60 left.
                Drag(canvas, 50, 50, 80, 50);
                // Switching to the planar camera carries the centre over, so 200 - 60 gives x =
                // 140 and y stays at 150.
                controller.CameraType = CameraKind.Planar;
                Assert.Equal(140, controller.Planar.CenterX, 6);
                Assert.Equal(150, controller.Planar.CenterY, 6);
            }
        }

        [Fact]
        public void LayeredCanvas_PaintWithNoToolActive_LeavesTheMapUncovered()
        {
            using (var form = new Form { ClientSize = new Size(200, 150) })
            using (var bmp = new Bitmap(200, 150))
            {
                // No Mode is assigned, so nothing is drawn over the white background.
                var canvas = new LayeredCanvas { Dock = DockStyle.Fill, BackColor = Color.White };
                form.Controls.Add(canvas);
                form.Show();
                Application.DoEvents();
                canvas.DrawToBitmap(bmp, new Rectangle(0, 0, 200, 150));
                Assert.Equal(Color.FromArgb(255, 255, 255), bmp.GetPixel(100, 75));
            }
        }

        [Fact]
        public void MouseNavigator_LeftDragOnTheOrbitCamera_TurnsItThroughRotateTool()
        {
            using (var form = new Form { ClientSize = new Size(200, 150) })
            {
                var canvas = new MapCanvas { Dock = DockStyle.Fill };
                form.Controls.Add(canvas);
                var controller = new CameraController { View = canvas };
                controller.CameraType = CameraKind.Orbit;
                // Setting Target installs the navigator as the canvas's Action, which the first
                // assert checks.
                var navigator = new MouseNavigator { Setup = controller, Target = canvas };
                form.Show();
                Application.DoEvents();
                Assert.Same(navigator, canvas.Action);

                // Half the shorter side (75 px) is 22.5 degrees, so 60 px turn 18 degrees.
                Drag(canvas, 50, 50, 110, 50);
                // 22.5 degrees over 75 px is 0.3 degrees a pixel, and 60 px times 0.3 gives 18.
                Assert.Equal(18, controller.Orbit.Yaw, 6);
                // After the button-up the navigator falls back to MouseMode.None.
                Assert.Equal(MouseMode.None, navigator.MouseMode);
            }
        }
    }
}
