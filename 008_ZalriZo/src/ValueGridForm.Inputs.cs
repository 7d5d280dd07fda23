using System;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// The comparison window's reference-file button: the chosen file's name is shown beside it.
/// </summary>
internal partial class ValueGridForm
{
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
