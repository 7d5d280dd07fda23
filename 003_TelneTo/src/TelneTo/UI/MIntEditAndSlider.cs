/*
 * Keeps a whole-number edit and a 0 to 100 track bar showing one value. Each change of the edit
 * moves the slider, clamped into range, and then raises ValueChanged. A slider move writes the
 * edit, whose change comes back through the same handler. The syncing flag stops the slider's own
 * change event from writing a clamped value back into the edit.
 */
using System;
using System.Windows.Forms;

namespace TelneTo.UI
{
    /// <summary>
    /// A whole-number edit with a track bar from 0 to 100 beside it; both show the same value, and a
    /// value outside that range puts the track bar at its end.
    /// </summary>
    public class MIntEditAndSlider : UserControl
    {
        private const int SliderMaximum = 100;
        private readonly MIntEdit edit = new MIntEdit();
        private readonly ThemedTrackBar slider = new ThemedTrackBar();
        /// <summary>
        /// True while OnEditValueChanged sets the slider; without it an edit value of 150 would be
        /// clamped to 100 and overwritten in the edit.
        /// </summary>
        private bool syncing;

        public MIntEditAndSlider()
        {
            edit.Dock = DockStyle.Left;
            edit.Width = 60;
            slider.Dock = DockStyle.Fill;
            slider.Minimum = 0;
            slider.Maximum = SliderMaximum;
            slider.TickStyle = TickStyle.None;
            Controls.Add(slider);
            // Added after the slider so that WinForms docking places the edit on the left first
            // and the filling slider takes the rest.
            Controls.Add(edit);
            Height = edit.Height;
            edit.ValueChanged += OnEditValueChanged;
            slider.ValueChanged += OnSliderValueChanged;
        }

        public event EventHandler ValueChanged;

        public int EditWidth
        {
            get { return edit.Width; }
            set { edit.Width = value; }
        }

        public int IntValue
        {
            get { return edit.IntValue; }
            set { edit.IntValue = value; }
        }

        private void OnEditValueChanged(object sender, EventArgs e)
        {
            syncing = true;
            // Clamps the value, so -5 puts the slider at 0 and 150 at 100, while the edit keeps
            // its own value.
            slider.Value = Math.Min(Math.Max(edit.IntValue, 0), SliderMaximum);
            syncing = false;
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnSliderValueChanged(object sender, EventArgs e)
        {
            // Only user moves of the slider reach the edit; the edit's change then raises
            // ValueChanged.
            if (!syncing)
                edit.IntValue = slider.Value;
        }
    }
}
