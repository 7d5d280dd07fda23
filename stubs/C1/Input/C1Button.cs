// Stand-in for the control vendor's C1Button (C1.Win.C1Input), written on plain WinForms: a push
// button whose bindable Checked state is drawn as a pressed frame.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
    public class C1Button : Button, ISupportInitialize
    {
        private bool isChecked;

        public C1Button()
        {
        }

        /// <summary>Raised when Checked changes (data bindings listen to it).</summary>
        public event EventHandler CheckedChanged;

        [Bindable(true)]
        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                Invalidate();
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public VisualStyle VisualStyleBaseStyle { get; set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (isChecked)
                ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Sunken);
        }
    }
}
