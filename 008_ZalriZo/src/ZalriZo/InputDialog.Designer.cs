namespace ZalriZo {
    using System;
    using System.Windows.Forms;
    using DialogState = Msf.Geometry.Segment;

    /// <summary>
    /// The four number boxes of the dialog, which its code reads and its designer half declares,
    /// and the result OK takes from them.
    /// </summary>
    internal partial class InputDialog {
        private NumberBox firstStartBox;
        private NumberBox firstEndBox;
        private NumberBox secondStartBox;
        private NumberBox secondEndBox;
        private DialogState state;

        /// <summary>
        /// The result is the line from the first position to the second, each given by its two
        /// boxes.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e) {
            State = new DialogState(firstStartBox.NumericValue, firstEndBox.NumericValue, secondStartBox.NumericValue, secondEndBox.NumericValue);
            DialogResult = DialogResult.OK;
        }
    }
}
