/*
 * Pairs an MDoubleEdit, docked left at a set width, with a track bar filling the rest. The edit
 * holds the value. When it changes, the track bar is moved to match and this control's
 * ValueChanged is raised. When the track bar moves, its position is turned into a value and set on
 * the edit. The edit clamps that value and raises its own event, which brings control back to the
 * track bar and out through ValueChanged.
 */
using System;
using System.Windows.Forms;

namespace TelneTo.UI
{
    /// <summary>
    /// A number edit with a track bar beside it; both show the same value. The track bar covers 0 to
    /// 1 in hundredths, and a value outside that range puts it at its end.
    /// </summary>
    public class MDoubleEditAndSlider : UserControl
    {
        private const double SliderMinimum = 0.0;
        private const double SliderMaximum = 1.0;
        private const int Steps = 100;
        private readonly MDoubleEdit edit = new MDoubleEdit();
        private readonly ThemedTrackBar slider = new ThemedTrackBar();
        /// <summary>
        /// True while the track bar is moved from code, so its rounded position is not written back
        /// over the exact value; 0.456 would otherwise become 0.46.
        /// </summary>
        private bool syncing;

        public MDoubleEditAndSlider()
        {
            edit.Dock = DockStyle.Left;
            edit.Width = 60;
            slider.Dock = DockStyle.Fill;
            slider.Minimum = 0;
            slider.Maximum = Steps;
            slider.TickStyle = TickStyle.None;
            Controls.Add(slider);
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

        public double DoubleValue
        {
            get { return edit.DoubleValue; }
            set { edit.DoubleValue = value; }
        }

        public float FloatValue
        {
            get { return edit.FloatValue; }
            set { edit.FloatValue = value; }
        }

        private void OnEditValueChanged(object sender, EventArgs e)
        {
            syncing = true;
            // For example, 0.456 gives position 45.6, which becomes 46; 1.7 gives 170, which is
            // held at 100; and −0.2 is held at 0.
            double position = (edit.DoubleValue - SliderMinimum) / (SliderMaximum - SliderMinimum) * Steps;
            slider.Value = (int)Math.Round(Math.Min(Math.Max(position, 0), Steps));
            syncing = false;
            // Raised for every edit change, whether it came from typing, stepping or the track
            // bar.
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnSliderValueChanged(object sender, EventArgs e)
        {
            // Position 37 gives 0.37, which the edit still clamps to its own MinValue and
            // MaxValue.
            if (!syncing)
                edit.DoubleValue = SliderMinimum + (SliderMaximum - SliderMinimum) * slider.Value / Steps;
        }
    }
}
