/*
 * Drives the view settings panel, the Options dialog and the program's entry point as a user
 * would. Modal dialogs block the test thread, so WhenShown and the last test hook
 * Application.Idle, whose handlers run inside the modal loop and click the dialog's buttons.
 * ImportColours and Type feed input to the view settings test. Changes to shared settings are put
 * back in finally, and the last test unhooks itself once the view has closed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MsfPointCloudViewer.Commands;
using TelneTo.UI;
using Xunit;

namespace MsfPointCloudViewer.Tests
{
    /// <summary>
    /// The view settings and options, opened from the main view's menu.
    /// </summary>
    public partial class ViewerTests
    {
        /// <summary>Runs the action on the first idle moment that finds a visible form of the given title.</summary>
        private static void WhenShown(string title, Action<Form> action)
        {
            // Declared before it is assigned so that the lambda can unhook itself.
            EventHandler idle = null;
            idle = (s, e) =>
            {
                // Idle passes that come before the form is visible find nothing and simply wait
                // for the next one.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Text == title);
                if (form == null)
                    return;
                // Unhooked before acting, so the action runs once even if it pumps messages and
                // raises more idle events.
                Application.Idle -= idle;
                action(form);
            };
            Application.Idle += idle;
        }

        private Color[] ImportColours(params string[] lines)
        {
            // Each call writes the same file name, replacing the lines written before.
            string file = Path.Combine(m_dir, "more.txt");
            File.WriteAllLines(file, lines);
            Assert.True(CmdImportPoints.ImportFiles(new[] { file }));
            return m_view.Points.Colors.ToArray();
        }

        /// <summary>Clears the box and types the digits one key at a time at the caret.</summary>
        private static void Type(MDoubleEdit box, string digits)
        {
            // Focus and SelectAll make the first SelectedText replace the whole text, and each
            // later character is inserted at the caret, like separate keystrokes.
            box.Focus();
            box.SelectAll();
            foreach (char c in digits)
                box.SelectedText = c.ToString();
        }

        [Fact]
        public void ViewSettings_PickedColourAndTypedStretchedRangeColourTheNextImport()
        {
            // The panel changes these shared settings, so the colour type and colour are restored
            // in finally.
            DrawSettings vs = AppHub.Services.ViewSettings;
            Color old = vs.CurrentColor;
            MainView view = Open("0 0 0");
            Field<ToolStripMenuItem>(view, "menuViewSettings").PerformClick();
            PanelViewSettings panel = Application.OpenForms.OfType<PanelViewSettings>().Last();
            var layout = Field<PropertyGrid>(panel, "m_panelLayout");
            // The check boxes' first paint stops at hidden value 7999: stepped past with a laid out glyph.
            foreach (CustomCheckBox box in new[] { "AutoSize", "ColorTypeNormal", "ColorTypeStretch" }.Select(layout.FindControlByName))
                typeof(CustomCheckBox).GetField("checkBounds", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(box, new Rectangle(0, 3, 13, 13));
            try
            {
                Control button = layout.FindControlByName("CurrentColor");
                Assert.InRange(button.Width, 20, layout.ClientSize.Width - button.Left);
                // The user clicks the red swatch of the colour dialog, then OK.
                WhenShown("Color", dialog =>
                {
                    // Finds the swatch whose InternalColor is red through reflection and calls its
                    // protected OnClick, as a mouse click would.
                    Control red = All(dialog).First(c => c.GetType().Name == "SmallColorControl" && c.GetType().GetProperty("InternalColor", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c).Equals(Color.Red));
                    red.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(red, new object[] { EventArgs.Empty });
                    All(dialog).OfType<Button>().First(b => b.Text == "OK").PerformClick();
                });
                ((IButtonControl)button).PerformClick();
                // By now the colour dialog has closed, because the idle hook pressed OK inside its
                // modal loop.
                Assert.Equal(Color.Red.ToArgb(), vs.CurrentColor.ToArgb());
                Assert.All(ImportColours("0 0 0", "1 1 1"), c => Assert.Equal(Color.Red.ToArgb(), c.ToArgb()));

                ((CheckBox)layout.FindControlByName("ColorTypeStretch")).Checked = true;
                // Two boxes share this name: the lower bound, then the upper one.
                Control[] range = layout.FindControlsByName("ColorTypeStretchRange");
                Type((MDoubleEdit)range[0], "60");
                Type((MDoubleEdit)range[1], "160");
                Assert.Equal(new[] { 60.0, 160.0 }, new[] { vs.RangeMin, vs.RangeMax });
                // A mistyped text is put back on Enter.
                range[0].Text = "abc";
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(range[0], new object[] { new KeyEventArgs(Keys.Enter) });
                // The box shows the previous value with two decimals, and RangeMin stays 60.
                Assert.Equal(("60.00", 60.0), (range[0].Text, vs.RangeMin));
                // The fourth column maps from 60..160 onto green 0..200 and is clamped outside
                // that range: 110 is halfway, giving 100, while 0 and 400 clamp to 0 and 200.
                Assert.Equal(new[] { 0, 0, 100, 200, 200 },
                    ImportColours("0 0 0 0", "1 0 0 60", "2 0 0 110", "3 0 0 160", "4 0 0 400").Select(c => (int)c.G));
            }
            finally
            {
                vs.ColorType = Overlay.Normal;
                vs.CurrentColor = old;
                panel.Close();
            }
        }

        [Fact]
        public void Options_OpensOnTheLayersModeSoOkKeepsIt()
        {
            MainView view = Open("0 0 0");
            var layer = Field<EyeDomeEffect>(view, "m_layer");
            // Set before the dialog opens; pressing OK without changes must keep depth on and
            // occlusion off.
            layer.ShowDepth = true;
            // Hooked before the click, since the Options dialog blocks until it is closed.
            WhenShown("Options", dialog => Field<C1.Win.C1Input.C1Button>(dialog, "buttonOk").PerformClick());
            Field<ToolStripMenuItem>(view, "menuOptions").PerformClick();
            Assert.True(layer.ShowDepth);
            Assert.False(layer.ShowOcclusion);
        }

        [Fact]
        public void ProgramMain_ShowsTheExceptionOfAHandlerAndGoesOn()
        {
            // Cleared so that the idle hook waits for the window the entry point creates.
            AppHub.MainWindow = null;
            bool thrown = false;
            ThreadExceptionDialog shown = null;
            EventHandler idle = null;
            // Each idle pass takes one step: press Ignore on the exception dialog, close the view
            // once that dialog is disposed, or add a control whose paint throws.
            idle = (s, e) =>
            {
                MainView view = AppHub.MainWindow;
                ThreadExceptionDialog dialog = Application.OpenForms.OfType<ThreadExceptionDialog>().LastOrDefault(f => f.Visible);
                if (dialog != null)
                {
                    shown = dialog;
                    All(dialog).OfType<Button>().First(b => b.DialogResult == DialogResult.Ignore).PerformClick();
                }
                else if (shown != null && shown.IsDisposed)
                {
                    // The handler has returned and the view still runs.
                    Application.Idle -= idle;
                    view.Close();
                }
                else if (view != null && view.Visible && !thrown)
                {
                    thrown = true;
                    var faulty = new Control { Size = new Size(20, 20) };
                    // Throws only until the dialog has been seen, so repaints after Ignore don't
                    // raise it again.
                    faulty.Paint += (o, a) => { if (shown == null) throw new InvalidOperationException("a handler's fault"); };
                    view.Controls.Add(faulty);
                    faulty.BringToFront();
                }
            };
            Application.Idle += idle;
            // The program's own entry point runs the message loop and returns once the view has
            // closed.
            typeof(MainView).Assembly.EntryPoint.Invoke(null, null);
            Assert.NotNull(shown);
            Assert.True(AppHub.MainWindow.IsDisposed);
        }

        /// <summary>
        /// Every descendant of c, depth first, each control before its children.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> All(Control c) =>
            c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k)));
    }
}
