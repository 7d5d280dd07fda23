// Stand-in for the control vendor's C1DropDownControl and DropDownForm (C1.Win.C1Input), written
// on plain WinForms: a C1TextBox with spin and drop-down buttons; the drop-down button opens the
// form named by DropDownFormClassName below the box.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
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

    /// <summary>A text box with up/down buttons and a drop-down button.</summary>
    public class C1DropDownControl : C1TextBox, ISupportInitialize
    {
        private readonly Button upButton = new Button { TabStop = false, FlatStyle = FlatStyle.Flat, Text = "\u25B4" };
        private readonly Button downButton = new Button { TabStop = false, FlatStyle = FlatStyle.Flat, Text = "\u25BE" };
        private readonly Button dropButton = new Button { TabStop = false, FlatStyle = FlatStyle.Flat, Text = "\u25BC" };
        private DropDownControlButtonFlags visibleButtons = DropDownControlButtonFlags.DropDown;
        private DropDownStyle dropDownStyle;
        private int buttonWidth = 17;
        private Padding imagePadding;
        private DropDownForm openForm;

        public C1DropDownControl()
        {
            ButtonImages = new DropDownButtonImages(this);
            foreach (Button b in new[] { upButton, downButton, dropButton })
            {
                b.FlatAppearance.BorderSize = 0;
                b.Cursor = Cursors.Default;
                Controls.Add(b);
            }
            upButton.Click += (s, e) => { if (CanPick) Spin(1); };
            downButton.Click += (s, e) => { if (CanPick) Spin(-1); };
            dropButton.Click += (s, e) => OpenDropDown();
            UpdateButtons();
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

        internal void UpdateButtons()
        {
            bool spin = (visibleButtons & DropDownControlButtonFlags.UpDown) != 0;
            bool drop = (visibleButtons & DropDownControlButtonFlags.DropDown) != 0;
            int h = ClientSize.Height;
            int right = ClientSize.Width;
            if (drop)
            {
                right -= buttonWidth;
                dropButton.SetBounds(right, 0, buttonWidth, h);
            }
            if (spin)
            {
                right -= buttonWidth;
                upButton.SetBounds(right, 0, buttonWidth, h / 2);
                downButton.SetBounds(right, h / 2, buttonWidth, h - h / 2);
            }
            dropButton.Visible = drop;
            upButton.Visible = downButton.Visible = spin;
            SetImage(upButton, ButtonImages?.UpImage);
            SetImage(downButton, ButtonImages?.DownImage);
            SetImage(dropButton, ButtonImages?.DropImage);
        }

        private void SetImage(Button b, System.Drawing.Image image)
        {
            b.Image = image;
            b.Padding = imagePadding;
            if (image != null)
                b.Text = string.Empty;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateButtons();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            upButton.Enabled = downButton.Enabled = dropButton.Enabled = Enabled;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (dropDownStyle == DropDownStyle.DropDownList && e.Button == MouseButtons.Left)
                OpenDropDown();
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
            if (!IsDisposed)
                Close();
        }
    }
}
