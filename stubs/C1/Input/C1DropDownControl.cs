// Stand-in for the control vendor's C1DropDownControl and DropDownForm (C1.Win.C1Input), written
// on plain WinForms: a C1TextBox with spin and drop-down buttons; the drop-down button opens the
// form named by DropDownFormClassName below the box.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
    /// <summary>
    /// Only these flags exist in this stub; the real C1Input enum also has flags for other kinds of
    /// button.
    /// </summary>
    [Flags]
    public enum DropDownControlButtonFlags
    {
        None = 0,
        UpDown = 1,
        DropDown = 2,
    }

    public enum DropDownStyle
    {
        Default,
        /// <summary>The text can't be typed, only picked.</summary>
        DropDownList,
    }

    public class DropDownClosedEventArgs : EventArgs
    {
    }

    public delegate void DropDownClosedEventHandler(object sender, DropDownClosedEventArgs e);

    /// <summary>The images drawn on the buttons of a drop-down control.</summary>
    public class DropDownButtonImages
    {
        private readonly C1DropDownControl owner;
        private System.Drawing.Image up, down, drop;

        internal DropDownButtonImages(C1DropDownControl owner)
        {
            this.owner = owner;
        }

        public System.Drawing.Image UpImage { get => up; set { up = value; owner.UpdateButtons(); } }
        public System.Drawing.Image DownImage { get => down; set { down = value; owner.UpdateButtons(); } }
        public System.Drawing.Image DropImage { get => drop; set { drop = value; owner.UpdateButtons(); } }
    }

    /// <summary>A text box with up/down buttons and a drop-down button, drawn at its right edge.</summary>
    public class C1DropDownControl : C1TextBox, ISupportInitialize
    {
        private const int WM_PAINT = 0x000F;
        private DropDownControlButtonFlags visibleButtons = DropDownControlButtonFlags.DropDown;
        private DropDownStyle dropDownStyle;
        private int buttonWidth = 17;
        private Padding imagePadding;
        private DropDownForm openForm;

        public C1DropDownControl()
        {
            ButtonImages = new DropDownButtonImages(this);
        }

        public event DropDownClosedEventHandler DropDownClosed;

        public DropDownButtonImages ButtonImages { get; }

        /// <summary>The width of each button.</summary>
        public int ButtonWidth { get => buttonWidth; set { buttonWidth = value; UpdateButtons(); } }

        public DropDownControlButtonFlags VisibleButtons { get => visibleButtons; set { visibleButtons = value; UpdateButtons(); } }

        /// <summary>The space kept around the button images.</summary>
        public Padding ImagePadding { get => imagePadding; set { imagePadding = value; UpdateButtons(); } }

        /// <summary>The full or short name of the DropDownForm type the drop-down button opens.</summary>
        public string DropDownFormClassName { get; set; } = string.Empty;

        public DropDownStyle DropDownStyle
        {
            get => dropDownStyle;
            set
            {
                dropDownStyle = value;
                ReadOnly = value == DropDownStyle.DropDownList;
                if (ReadOnly)
                    BackColor = System.Drawing.SystemColors.Window;
            }
        }

        private bool CanPick => !ReadOnly || dropDownStyle == DropDownStyle.DropDownList;

        private System.Drawing.Rectangle DropRect =>
            (visibleButtons & DropDownControlButtonFlags.DropDown) == 0 ? System.Drawing.Rectangle.Empty
            : new System.Drawing.Rectangle(ClientSize.Width - buttonWidth, 0, buttonWidth, ClientSize.Height);

        private System.Drawing.Rectangle SpinRect
        {
            get
            {
                if ((visibleButtons & DropDownControlButtonFlags.UpDown) == 0)
                    return System.Drawing.Rectangle.Empty;
                int right = DropRect.IsEmpty ? ClientSize.Width : DropRect.Left;
                return new System.Drawing.Rectangle(right - buttonWidth, 0, buttonWidth, ClientSize.Height);
            }
        }

        private System.Drawing.Rectangle UpRect => SpinRect.IsEmpty ? SpinRect : new System.Drawing.Rectangle(SpinRect.X, 0, SpinRect.Width, SpinRect.Height / 2);
        private System.Drawing.Rectangle DownRect => SpinRect.IsEmpty ? SpinRect : new System.Drawing.Rectangle(SpinRect.X, SpinRect.Height / 2, SpinRect.Width, SpinRect.Height - SpinRect.Height / 2);

        internal void UpdateButtons()
        {
            if (IsHandleCreated)
                Invalidate();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && visibleButtons != DropDownControlButtonFlags.None)
                using (var g = CreateGraphics())
                    PaintButtons(g);
        }

        private void PaintButtons(System.Drawing.Graphics g)
        {
            PaintButton(g, DropRect, ButtonImages.DropImage, +1);
            PaintButton(g, UpRect, ButtonImages.UpImage, -1);
            PaintButton(g, DownRect, ButtonImages.DownImage, +1);
        }

        private void PaintButton(System.Drawing.Graphics g, System.Drawing.Rectangle r, System.Drawing.Image image, int pointing)
        {
            if (r.IsEmpty)
                return;
            ControlPaint.DrawButton(g, r, Enabled ? ButtonState.Normal : ButtonState.Inactive);
            System.Drawing.Rectangle inner = new System.Drawing.Rectangle(r.X + imagePadding.Left, r.Y + imagePadding.Top,
                r.Width - imagePadding.Horizontal, r.Height - imagePadding.Vertical);
            if (image != null)
            {
                g.DrawImage(image, inner.X + (inner.Width - image.Width) / 2, inner.Y + (inner.Height - image.Height) / 2, image.Width, image.Height);
                return;
            }
            int cx = inner.X + inner.Width / 2, cy = inner.Y + inner.Height / 2, h = Math.Max(1, Math.Min(3, inner.Height / 3));
            using (var b = new System.Drawing.SolidBrush(Enabled ? System.Drawing.SystemColors.ControlText : System.Drawing.SystemColors.GrayText))
                g.FillPolygon(b, new[]
                {
                    new System.Drawing.Point(cx - h - 1, cy - pointing * h / 2),
                    new System.Drawing.Point(cx + h + 1, cy - pointing * h / 2),
                    new System.Drawing.Point(cx, cy + pointing * (h + 1) / 2 + pointing),
                });
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateButtons();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            UpdateButtons();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            bool onButton = DropRect.Contains(e.Location) || SpinRect.Contains(e.Location);
            Cursor.Current = onButton ? Cursors.Default : Cursor;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            if (UpRect.Contains(e.Location))
            {
                if (CanPick)
                    Spin(1);
            }
            else if (DownRect.Contains(e.Location))
            {
                if (CanPick)
                    Spin(-1);
            }
            else if (DropRect.Contains(e.Location) || dropDownStyle == DropDownStyle.DropDownList)
                OpenDropDown();
            UpdateButtons();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || !CanPick)
                return;
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                Spin(e.KeyCode == Keys.Up ? 1 : -1);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down))
            {
                OpenDropDown();
                e.Handled = true;
            }
        }

        /// <summary>Steps a numeric Value by one.</summary>
        internal virtual void Spin(int direction)
        {
            if (Value is IConvertible c && !(Value is string) && !(Value is bool) && !(Value is DateTime))
                Value = Convert.ChangeType(c.ToDouble(null) + direction, Value.GetType());
        }

        /// <summary>Opens the drop-down below the box.</summary>
        internal virtual void OpenDropDown()
        {
            if (openForm != null || string.IsNullOrEmpty(DropDownFormClassName))
                return;
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null).ToArray(); } })
                .FirstOrDefault(t => typeof(DropDownForm).IsAssignableFrom(t) && (t.FullName == DropDownFormClassName || t.Name == DropDownFormClassName));
            if (type == null)
                return;
            openForm = (DropDownForm)Activator.CreateInstance(type);
            openForm.OwnerControl = this;
            openForm.StartPosition = FormStartPosition.Manual;
            openForm.FormBorderStyle = FormBorderStyle.None;
            openForm.ShowInTaskbar = false;
            openForm.Location = PointToScreen(new System.Drawing.Point(0, Height));
            if (openForm.Width < Width)
                openForm.Width = Width;
            openForm.Deactivate += (s, e) => openForm?.CloseDropDown();
            openForm.FormClosed += (s, e) =>
            {
                openForm = null;
                OnDropDownClosed(new DropDownClosedEventArgs());
            };
            openForm.Show(FindForm());
            openForm.FocusControl?.Focus();
        }

        protected virtual void OnDropDownClosed(DropDownClosedEventArgs e)
        {
            DropDownClosed?.Invoke(this, e);
        }
    }

    /// <summary>A form shown as the drop-down of a C1DropDownControl.</summary>
    public class DropDownForm : Form
    {
        /// <summary>The control that opened the form.</summary>
        public C1DropDownControl OwnerControl { get; internal set; }

        /// <summary>The control that takes the focus when the form opens.</summary>
        public Control FocusControl { get; set; }

        /// <summary>Closes the form; the owner then raises DropDownClosed.</summary>
        public void CloseDropDown()
        {
            // Closed once the current event is over, so a choice made in a control's event
            // handler does not empty the control while it is still handling it.
            if (IsDisposed)
                return;
            if (IsHandleCreated)
                BeginInvoke((Action)Close);
            else
                Close();
        }
    }
}
