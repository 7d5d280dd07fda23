/*
 * Settings row with a single button that shows the current draw colour. Clicking it opens a modal
 * colour picker. On OK the colour goes into the shared view settings, the button is repainted, and
 * the owning panel is told which property changed. The nested button records whether the left
 * mouse button is held and repaints on press and release.
 */
using System;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using C1.Win.C1Input;

using PanelLayout = PropertyGrid;
using RowAttribute = LayoutAttribute;
using RowBase = EditorItem;
using SettingChange = PropertyControlEventArgs;

internal partial class ButtonRow : RowBase {
	private const int c_buttonWidth = 20;
	private readonly MsfPointCloudViewer.PanelViewSettings _owner;
	private PressTrackingButton _button;

	internal ButtonRow(MsfPointCloudViewer.PanelViewSettings owner) {
		_owner = owner;
	}

	public PanelLayout Owner { get; set; }
	public System.Reflection.PropertyInfo PropertyInfo { get; set; }
	public RowAttribute Attribute { get; set; }
	public int Index { get; set; }
	public int Order { get; set; }

	/// <summary>
	/// A new one-element array on each call.
	/// </summary>
	public System.Collections.Generic.IReadOnlyList<Control> Controls
		=> new PressTrackingButton[] { _button };
	public Control LeadControl => _button;

	public void BeginInit(int left, int width) {
		_button = new PressTrackingButton();
		try {
			_button.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_button.Location = new System.Drawing.Point(left, Owner.RowSpacing);
			_button.Name = "PropRow" + Index;
			// A zero attribute width uses the width passed in. Otherwise the width is characters
			// times GridColors, e.g. 10 × 7 = 70 px.
			_button.Size = new System.Drawing.Size(Attribute.WidthUnits == 0 ? width : Attribute.WidthUnits * Owner.GridColors, 2);
		} catch {
			_button.Dispose();
			throw;
		}
	}

	public void EndInit(Control row) {
		// The colour is loaded before the click handler is attached.
		UpdateData();
		_button.Click += new EventHandler(this.OnButtonClick);
	}

	public void UpdateData() {
		_button.Color = AppHub.Services.ViewSettings.CurrentColor;
	}

	private void OnButtonClick(object sender, EventArgs e) {
		// The dialog is modal and is disposed once ShowDialog returns; on OK its colour is stored
		// in the user's draw settings.
		using (PickerDialog dialog = new PickerDialog()) {
			if (dialog.ShowDialog(AppHub.Options) == DialogResult.OK) {
				AppHub.Services.ViewSettings.CurrentColor = dialog.Color;
				OnPickerApplied(dialog, EventArgs.Empty);
			}
		}
	}

	private void OnPickerApplied(object sender, EventArgs e) {
		_button.Invalidate();
		// The change is reported with this row's property and the button as the edited control.
		_owner.RaiseSettingChanged(Owner, new SettingChange(PropertyInfo, _button));
	}

	internal partial class PressTrackingButton : Button {
		private bool _buttonPressed;

		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left) {
				_buttonPressed = true;
				// Refresh repaints at once on press, while release only queues a repaint with
				// Invalidate; other mouse buttons leave the flag alone.
				Refresh();
			}
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Left) {
				_buttonPressed = false;
				Invalidate();
			}
		}
	}
}
