/*
 * Keeps the two range edits and the auto-range toggle in step with the shared draw settings:
 * UpdateData copies RangeMin and RangeMax into the edits and disables them while AutoSize is on,
 * the min and max handlers write their edit's value back, and each change is reported to the
 * owning panel through RaiseSettingChanged.
 */
using System;

namespace MsfPointCloudViewer.ViewSettingsUI {
	public partial class RowRangeEditAndButton {
		/// <summary>Loads the range of the user's draw settings; the edits follow the auto range.</summary>
		public void UpdateData() {
			DrawSettings vs = AppHub.Services.ViewSettings;
			doubleEdit1.DoubleValue = vs.RangeMin;
			doubleRange.DoubleValue = vs.RangeMax;
			doubleEdit1.Enabled = doubleRange.Enabled = !vs.AutoSize;
		}

		private void OnMinValueChanged(object sender, EventArgs e) {
			AppHub.Services.ViewSettings.RangeMin = doubleEdit1.DoubleValue;
			_owner.RaiseSettingChanged(Owner, new PropertyControlEventArgs(PropertyInfo, doubleEdit1));
		}

		private void OnMaxValueChanged(object sender, EventArgs e) {
			AppHub.Services.ViewSettings.RangeMax = doubleRange.DoubleValue;
			_owner.RaiseSettingChanged(Owner, new PropertyControlEventArgs(PropertyInfo, doubleRange));
		}

		/// <summary>Turns the automatic range on or off.</summary>
		private void OnToggleClick(object sender, EventArgs e) {
			DrawSettings vs = AppHub.Services.ViewSettings;
			vs.AutoSize = !vs.AutoSize;
			// Reloads the edits before notifying, so their enabled state already matches the new
			// AutoSize value.
			UpdateData();
			_owner.RaiseSettingChanged(Owner, new PropertyControlEventArgs(PropertyInfo, cmdAutoSizeButton));
		}
	}
}
