using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// The comparison window's reference-file button: the chosen file's name is shown beside it. The
/// search button's handler fills the listed items with the points within the radius box's value of
/// them, then the main panel shows their results.
/// </summary>
internal partial class ValueGridForm
{
    internal IList<GridData> Items => mItems;

    internal double SearchRadius => mNumReferenceRady.DoubleValue;

    internal void ShowResults()
    {
        mPanelMain.Enabled = true;
        OnGridSegIndexRowColChange( this, EventArgs.Empty );
    }

    private void OnBtnReferenceFileClick( object sender, EventArgs e )
    {
        using( OpenFileDialog dialog = new OpenFileDialog() )
        {
            if( dialog.ShowDialog( AppState2.MainForm ) == DialogResult.OK )
            {
                mLblCoordinateFileName.Text = Path.GetFileName( dialog.FileName );
            }
        }
    }
}
