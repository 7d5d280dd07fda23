/*
 * The dialog copies the project header's Version and Author into two text boxes when built, writes
 * both back as strings when OK is clicked, then raises RaiseHeaderChanged.
 */
using System;

using C1.Win.C1Input;

internal partial class OptionsDialog : ActivationAwareForm {

	internal OptionsDialog() {
		this.InitializeComponent();

		ProjectHeader header = AppState2.Locale.Header;
		this.txt_latitude.Value = header.Version;
		this.txt_longitude.Value = header.Author;
	}

	private void btnOK_Click(object sender, EventArgs e) {
		ProjectHeader header = AppState2.Locale.Header;
		header.Version = this.txt_latitude.Value.ToString();
		header.Author = this.txt_longitude.Value.ToString();
		AppState2.Locale.RaiseHeaderChanged();
	}
}
