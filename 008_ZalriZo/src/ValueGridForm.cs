/*
 * Shows a list of segments, each with left-side and right-side data, and compares the two sides.
 * LoadItems builds one GridData per input item and lists their labels in the segment grid. Picking
 * a row binds that segment's side-0 and side-1 data into the two point grids and refreshes the
 * statistics labels. Ticking a checkbox in either grid restyles the row and recomputes the
 * statistics. The buttons export from the same shared mItems list: a binary seam info file, a
 * plain range list, a report and a CSV summary with per-segment detail. LoadItems must run before
 * any handler, since each of them indexes mItems.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using PointCloudView = IRedrawable;
using EditModel = SampleLine;
using CellCollection = System.Collections.Generic.IList<SampleLine>;
using NumberHelper = TextFormatter;

/// <summary>
/// 区間ごとの左右の値を一覧・比較するフォーム。
/// </summary>
internal partial class ValueGridForm : ActivationAwareForm
{
    /// <summary>
    /// Redrawn after every change of segment selection, so the view follows the chosen row.
    /// </summary>
    private readonly PointCloudView mView;
    /// <summary>
    /// Set by LoadItems; only its start and end ticks are read, to build the range caption text.
    /// </summary>
    private SegmentRange mLeftRange;
    private SegmentRange mRightRange;
    /// <summary>
    /// One entry per loaded item, in input order, so an index here equals the row index in
    /// mGridSegIndex.
    /// </summary>
    private IList<GridData> mItems;
    /// <summary>
    /// Row last picked in the segment grid, or -1 when none is picked; OnBtnOutputClick acts only
    /// when this is 0 or more.
    /// </summary>
    private int mSelectedIndex;

    public ValueGridForm( PointCloudView view )
    {
        // Stored before InitializeComponent so the view is already set if a designer-wired handler
        // fires during setup.
        mView = view;
        InitializeComponent();
    }

    /// <summary>
    /// Raised in place of closing when the user closes the window; the form itself stays open.
    /// </summary>
    internal event EventHandler CloseRequested2;

    /// <summary>
    /// Raised by the search-result button; this form does no work of its own for that click.
    /// </summary>
    internal event EventHandler ExtraClicked2;

    /// <summary>
    /// 左右の範囲と区間ごとのデータを読み込みます。
    /// </summary>
    /// <param name="left">左側の範囲。</param>
    /// <param name="right">右側の範囲。</param>
    /// <param name="items">区間ごとのデータ。</param>
    public void LoadItems( SegmentRange left, SegmentRange right, CellCollection items )
    {
        mLeftRange = left;
        mRightRange = right;
        // Caption is the start time, a separator string and the end time, each formatted by
        // FileTimeHelper.
        mLblLeftRailPoint.Text = FileTimeHelper.FormatFileTimeCustom( mLeftRange.StartTicks )
            + ResourceStrings.Get( 33974 )
            + FileTimeHelper.FormatFileTimeCustom( mLeftRange.EndTicks );
        mLblRightRailRange.Text = FileTimeHelper.FormatFileTimeCustom( mRightRange.StartTicks )
            + ResourceStrings.Get( 33974 )
            + FileTimeHelper.FormatFileTimeCustom( mRightRange.EndTicks );

        mItems = new List<GridData>();
        for( int i = 0; i < items.Count; ++i )
        {
            // Labels are consecutive characters counted from code 65, so item 0 gets "A" and item
            // 2 gets "C".
            string name = ( (char) ( 65 + i ) ).ToString();
            EditModel model = items[ i ];
            mItems.Add( new GridData( name, in model ) );
        }

        // Old rows are cleared first so repeated loads do not append to the previous list.
        mGridSegIndex.Rows.Count = 0;
        for( int i = 0; i < mItems.Count; ++i )
        {
            mGridSegIndex.AddItem( mItems[ i ].Label );
        }

        mGridSegIndex.Row = 0;

        // Detaching both point grids keeps a previous segment's rows from showing until a row is
        // bound again.
        mGrdLeftRailPoint.DataSource = null;
        mGrdRightRailPoint.DataSource = null;

        // The main panel starts disabled after every load, and SaveIfEnabled writes nothing while
        // it stays that way.
        mPanelMain.Enabled = false;
    }

    /// <summary>
    /// 入力が有効な場合に継ぎ目情報ファイルを保存します。
    /// </summary>
    internal void SaveIfEnabled()
    {
        if( mPanelMain.Enabled )
        {
            WriteSeamInfoFile( mLblLeftRailPoint.Text, mLblRightRailRange.Text );
        }
    }

    protected override void OnFormClosing( FormClosingEventArgs e )
    {
        // Only a user-initiated close is cancelled and turned into CloseRequested2; closes for any
        // other reason go through.
        if( e.CloseReason == CloseReason.UserClosing )
        {
            e.Cancel = true;
            CloseRequested2?.Invoke( this, EventArgs.Empty );
        }

        base.OnFormClosing( e );
    }

    private void OnBtnSearchResultClick( object sender, EventArgs e )
    {
        ExtraClicked2?.Invoke( this, EventArgs.Empty );
    }

    private void OnGridSegIndexBeforeSelChange( object sender, RangeEventArgs e )
    {
        // Cancels any selection outside column 0, so the segment grid can only select in its first
        // column.
        if( e.NewRange.LeftCol != 0 || e.NewRange.RightCol != 0 )
        {
            e.Cancel = true;
        }
    }

    private void OnGridSegIndexRowColChange( object sender, EventArgs e )
    {
        int row = mGridSegIndex.Row;
        // A negative row means nothing is selected; the statistics labels then keep their previous
        // text.
        if( row < 0 )
        {
            mSelectedIndex = -1;
        }
        else
        {
            // Side 0 is the left grid; its average is rounded to 3 places before display, for
            // example 1.23456 shown as 1.235 if Round works to decimal places.
            double leftValue = NumberHelper.Round( mItems[ row ].GetAverageValue( 0, out int leftCount, true ), 3 );
            mLblLeftTotalCount.Text = TextFormatter.FormatCount( leftCount );
            mLblLeftTotalValue.Text = NumberHelper.Format( leftValue, 3 );

            double rightValue = NumberHelper.Round( mItems[ row ].GetAverageValue( 1, out int rightCount, true ), 3 );
            mLblRightTotalCount.Text = TextFormatter.FormatCount( rightCount );
            mLblRightTotalValue.Text = NumberHelper.Format( rightValue, 3 );

            // Binding also runs UpdateStatistics for each side, so both sides' labels are
            // refreshed here.
            BindGrid( mGrdLeftRailPoint, row, 0 );
            BindGrid( mGrdRightRailPoint, row, 1 );
            mSelectedIndex = row;
        }

        mView.RedrawOverride();
    }

    private void OnGrdLeftRailPointCellChecked( object sender, RowColEventArgs e )
    {
        // Row 0 is skipped, which matches BindGrid styling rows only from row 1 onward.
        if( e.Row <= 0 )
        {
            return;
        }

        // An unchecked row gets a named alternative style and a checked row gets the normal style;
        // the same rule is used in BindGrid.
        bool isChecked = mGrdLeftRailPoint.GetCellCheck( e.Row, 0 ) == CheckEnum.Checked;
        mGrdLeftRailPoint.Rows[ e.Row ].Style = isChecked
            ? mGrdLeftRailPoint.Styles.Normal
            : mGrdLeftRailPoint.Styles[ ResourceStrings.Get( 54880 ) ];
        // Recomputed with the side-0 index, because the check state may change the count and
        // average that GetAverageValue returns.
        UpdateStatistics( mGridSegIndex.Row, 0 );
    }

    private void OnGrdRightRailPointCellChecked( object sender, RowColEventArgs e )
    {
        if( e.Row <= 0 )
        {
            return;
        }

        bool isChecked = mGrdRightRailPoint.GetCellCheck( e.Row, 0 ) == CheckEnum.Checked;
        mGrdRightRailPoint.Rows[ e.Row ].Style = isChecked
            ? mGrdRightRailPoint.Styles.Normal
            : mGrdRightRailPoint.Styles[ ResourceStrings.Get( 54880 ) ];
        UpdateStatistics( mGridSegIndex.Row, 1 );
    }

    /// <summary>
    /// 継ぎ目情報ファイルを書き込みます。
    /// </summary>
    private void WriteSeamInfoFile( string leftText, string rightText )
    {
        // File.Create replaces any existing file at this path in the work directory.
        string path = Path.Combine( AppState2.AppPaths.WorkDirectory, ResourceStrings.Get( 33174 ) );
        using( Stream stream = File.Create( path ) )
        using( BinaryWriter writer = new BinaryWriter( stream ) )
        {
            // Record layout: an int 1, the two caption strings (length-prefixed by BinaryWriter),
            // the item count, then for each item its label, edited range start and end, and the
            // left and right averages.
            writer.Write( 1 );
            writer.Write( leftText );
            writer.Write( rightText );
            writer.Write( mItems.Count );
            foreach( GridData item in mItems )
            {
                writer.Write( item.Label );
                // The count output is not written; averages are stored unrounded here, unlike the
                // on-screen labels.
                double leftValue = item.GetAverageValue( 0, out int count, false );
                double rightValue = item.GetAverageValue( 1, out count, false );
                EditModel range = item.GetEditedRange();
                writer.Write( range.Start );
                writer.Write( range.End );
                writer.Write( leftValue );
                writer.Write( rightValue );
            }
        }
    }

    private void OnBtnOutputClick( object sender, EventArgs e )
    {
        if( mSelectedIndex >= 0 )
        {
            // The dialog is given the whole item list plus the selected index and both captions.
            using( DualHistogramForm form = new DualHistogramForm(
                mItems, mSelectedIndex, mLblLeftRailPoint.Text, mLblRightRailRange.Text ) )
            {
                if( form.ShowDialog( this ) == DialogResult.OK )
                {
                    // On OK both grids are rebound, so their rows and the statistics reflect the
                    // current item state.
                    BindGrid( mGrdLeftRailPoint, mSelectedIndex, 0 );
                    BindGrid( mGrdRightRailPoint, mSelectedIndex, 1 );
                }
            }
        }
    }

    private void OnBtnExportRangesClick( object sender, EventArgs e )
    {
        using( SaveFileDialog dialog = new SaveFileDialog() )
        {
            dialog.DefaultExt = ResourceStrings.Get( 56225 );
            dialog.Filter = ResourceStrings.Get( 56253 );
            if( dialog.ShowDialog( AppState2.MainForm ) != DialogResult.OK )
            {
                return;
            }

            try
            {
                StringBuilder builder = new StringBuilder();
                // Writes one line per item holding Range.Start and Range.End to 3 places; the CSV
                // export uses GetEditedRange instead.
                foreach( GridData item in mItems )
                {
                    builder.Append( NumberHelper.Format( item.Range.Start, 3 ) );
                    builder.Append( ResourceStrings.Get( 38316 ) );
                    builder.AppendLine( NumberHelper.Format( item.Range.End, 3 ) );
                }

                File.WriteAllText( dialog.FileName, builder.ToString(),
                    Encoding.GetEncoding( ResourceStrings.Get( 50269 ) ) );
                MessageHelper.ShowInfo( new string[] { ResourceStrings.Get( 54905 ) } );
            }
            catch( Exception ex )
            {
                // Any failure while building or writing is shown with the exception message
                // instead of being thrown.
                MessageHelper.ShowError( new string[] { ResourceStrings.Get( 54851 ), ex.Message } );
            }
        }
    }

    private void OnBtnReportClick( object sender, EventArgs e )
    {
        using( SaveFileDialog dialog = new SaveFileDialog() )
        {
            dialog.DefaultExt = ResourceStrings.Get( 54817 );
            dialog.Filter = ZalriZo.Properties.Resources.ReportFileFilter;
            if( dialog.ShowDialog( AppState2.MainForm ) != DialogResult.OK )
            {
                return;
            }

            // The seam info file is rewritten before the report is built, using the current
            // captions.
            WriteSeamInfoFile( mLblLeftRailPoint.Text, mLblRightRailRange.Text );
            ReportForm.BuildReportFile( dialog.FileName );
            MessageHelper.ShowInfo( new string[] { ResourceStrings.Get( 54905 ) } );
        }
    }

    private void OnBtnOutputCsvClick( object sender, EventArgs e )
    {
        using( SaveFileDialog dialog = new SaveFileDialog() )
        {
            dialog.DefaultExt = ResourceStrings.Get( 56225 );
            dialog.Filter = ResourceStrings.Get( 56253 );
            if( dialog.ShowDialog( AppState2.MainForm ) != DialogResult.OK )
            {
                return;
            }

            try
            {
                string separator = ResourceStrings.Get( 38316 );
                // Starting min at MaxValue and max at MinValue lets the first diff replace both.
                double minDiff = double.MaxValue;
                double maxDiff = double.MinValue;
                double sum = 0d;
                double sumOfSquares = 0d;
                StringBuilder builder = new StringBuilder();
                builder.AppendLine( ResourceStrings.Get( 54842 ) );
                foreach( GridData item in mItems )
                {
                    builder.Append( item.Label );
                    builder.Append( separator );
                    double leftValue = item.GetAverageValue( 0, out int count, false );
                    double rightValue = item.GetAverageValue( 1, out count, false );
                    // The diff here is right minus left, each rounded to 3 places first;
                    // UpdateStatistics uses left minus right.
                    double diff = NumberHelper.Round( rightValue, 3 ) - NumberHelper.Round( leftValue, 3 );
                    EditModel range = item.GetEditedRange();
                    builder.Append( NumberHelper.Format( range.Start, 3 ) );
                    builder.Append( separator );
                    builder.Append( NumberHelper.Format( range.End, 3 ) );
                    builder.Append( separator );
                    builder.Append( NumberHelper.Format( leftValue, 3 ) );
                    builder.Append( separator );
                    builder.Append( NumberHelper.Format( rightValue, 3 ) );
                    builder.Append( separator );
                    builder.AppendLine( NumberHelper.Format( diff, 3 ) );
                    if( diff < minDiff )
                    {
                        minDiff = diff;
                    }

                    if( diff > maxDiff )
                    {
                        maxDiff = diff;
                    }

                    sum += diff;
                    sumOfSquares += diff * diff;
                }

                double average, rms;
                // With no items, average and RMS are set to 0 so neither divides by zero.
                if( mItems.Count == 0 )
                {
                    average = rms = 0d;
                }
                else
                {
                    // For diffs 0.002 and -0.004: sum is -0.002, giving an average of -0.001; the
                    // sum of squares is 0.00002, and the square root of 0.00001 gives an RMS of
                    // about 0.0032.
                    average = sum / mItems.Count;
                    rms = Math.Sqrt( sumOfSquares / mItems.Count );
                }

                builder.AppendLine();
                builder.Append( ResourceStrings.Get( 51142 ) );
                builder.AppendLine( mItems.Count.ToString() );
                builder.Append( ResourceStrings.Get( 54815 ) );
                builder.AppendLine( NumberHelper.Format( average, 3 ) );
                builder.Append( ResourceStrings.Get( 51157 ) );
                builder.AppendLine( NumberHelper.Format( maxDiff, 3 ) );
                builder.Append( ResourceStrings.Get( 51112 ) );
                builder.AppendLine( NumberHelper.Format( minDiff, 3 ) );
                builder.Append( ResourceStrings.Get( 51135 ) );
                builder.AppendLine( NumberHelper.Format( rms, 3 ) );

                foreach( GridData item in mItems )
                {
                    builder.AppendLine();
                    builder.AppendLine( string.Concat( new string[]
                    {
                        mLblLeftRailPoint.Text, ResourceStrings.Get( 38365 ),
                        mLblRightRailRange.Text, ResourceStrings.Get( 38365 ), item.Label
                    } ) );
                    builder.AppendLine( string.Concat( mLblLeftRailPoint.Text, ResourceStrings.Get( 54807 ),
                        mLblRightRailRange.Text, ResourceStrings.Get( 54807 ) ) );
                    builder.AppendLine( ResourceStrings.Get( 54803 ) );
                    // Only the rows returned by GetFilteredRows are listed, per side, as separate
                    // arrays.
                    GridRow[] leftRows = item.GetFilteredRows( 0 ).ToArray();
                    GridRow[] rightRows = item.GetFilteredRows( 1 ).ToArray();
                    for( int i = 0; i < Math.Max( leftRows.Length, rightRows.Length ); ++i )
                    {
                        if( leftRows.Length > i )
                        {
                            builder.Append( leftRows[ i ].FormattedFirst );
                            builder.Append( separator );
                            builder.Append( leftRows[ i ].FormattedSecond );
                            builder.Append( separator );
                            builder.Append( leftRows[ i ].FormattedThird );
                            builder.Append( separator );
                        }
                        else
                        {
                            builder.Append( ResourceStrings.Get( 54807 ) );
                        }

                        if( rightRows.Length > i )
                        {
                            builder.Append( rightRows[ i ].FormattedFirst );
                            builder.Append( separator );
                            builder.Append( rightRows[ i ].FormattedSecond );
                            builder.Append( separator );
                            builder.Append( rightRows[ i ].FormattedThird );
                        }
                        else
                        {
                            builder.Append( ResourceStrings.Get( 53735 ) );
                        }

                        builder.AppendLine();
                    }
                }

                File.WriteAllText( dialog.FileName, builder.ToString(),
                    Encoding.GetEncoding( ResourceStrings.Get( 50269 ) ) );
                MessageHelper.ShowInfo( new string[] { ResourceStrings.Get( 54905 ) } );
            }
            catch( Exception ex )
            {
                MessageHelper.ShowError( new string[] { ResourceStrings.Get( 54851 ), ex.Message } );
            }
        }
    }

    /// <summary>
    /// 指定した区間のデータをグリッドに表示します。
    /// </summary>
    private void BindGrid( C1FlexGrid grid, int index, int side )
    {
        GridData item = mItems[ index ];
        // GridData fills the grid for the given side; the column setup below assumes at least four
        // columns afterwards.
        item.BindToGrid( grid, side );
        // Row -1 leaves no current row in the freshly bound grid.
        grid.Row = -1;
        grid.Cols[ 0 ].Caption = string.Empty;
        grid.Cols[ 0 ].Width = 48;
        grid.Cols[ 1 ].Caption = ResourceStrings.Get( 50217 );
        grid.Cols[ 1 ].TextAlign = TextAlignEnum.RightCenter;
        grid.Cols[ 1 ].Width = 96;
        grid.Cols[ 2 ].Caption = ResourceStrings.Get( 50215 );
        grid.Cols[ 2 ].TextAlign = TextAlignEnum.RightCenter;
        grid.Cols[ 2 ].Width = 96;
        grid.Cols[ 3 ].Caption = ResourceStrings.Get( 50213 );
        grid.Cols[ 3 ].TextAlign = TextAlignEnum.RightCenter;
        // A width of 1 keeps column 3 bound while leaving it almost invisible.
        grid.Cols[ 3 ].Width = 1;
        for( int row = 1; row < grid.Rows.Count; ++row )
        {
            // Columns 1 to 3 share one style chosen from the column 0 check state, while column 0
            // always gets its own named style.
            CellStyle style = grid.GetCellCheck( row, 0 ) == CheckEnum.Checked
                ? grid.Styles.Normal
                : grid.Styles[ ResourceStrings.Get( 54880 ) ];
            grid.SetCellStyle( row, 0, grid.Styles[ ResourceStrings.Get( 53730 ) ] );
            grid.SetCellStyle( row, 1, style );
            grid.SetCellStyle( row, 2, style );
            grid.SetCellStyle( row, 3, style );
        }

        // Runs after styling, so the statistics use the item state as just bound.
        UpdateStatistics( index, side );
    }

    /// <summary>
    /// 選択側の値と、全区間の左右差の統計を更新します。
    /// </summary>
    private void UpdateStatistics( int index, int side )
    {
        // Side 0 fills mLblTrackGaugeAve and mLblTrackGaugeMax, and side 1 fills
        // mLblRightRailGapCount and mLblRightRailGapPos; a count of 0 clears both labels of that
        // side.
        double value = mItems[ index ].GetAverageValue( side, out int count, false );
        if( side == 0 )
        {
            if( count > 0 )
            {
                mLblTrackGaugeAve.Text = TextFormatter.FormatCount( count );
                mLblTrackGaugeMax.Text = NumberHelper.Format( value, 3 );
            }
            else
            {
                mLblTrackGaugeAve.Text = mLblTrackGaugeMax.Text = string.Empty;
            }
        }
        else
        {
            if( count > 0 )
            {
                mLblRightRailGapCount.Text = TextFormatter.FormatCount( count );
                mLblRightRailGapPos.Text = NumberHelper.Format( value, 3 );
            }
            else
            {
                mLblRightRailGapCount.Text = mLblRightRailGapPos.Text = string.Empty;
            }
        }

        // With no items the four summary labels are emptied and the method returns before dividing
        // by the item count.
        if( mItems.Count == 0 )
        {
            mLblLeftMin.Text = string.Empty;
            mLblRightSigma.Text = string.Empty;
            mLblLeftMax.Text = string.Empty;
            mLblMaxPosOnLeft.Text = string.Empty;
            return;
        }

        double minDiff = double.MaxValue;
        double maxDiff = double.MinValue;
        double sum = 0d;
        double sumOfSquares = 0d;
        foreach( GridData item in mItems )
        {
            double leftValue = item.GetAverageValue( 0, out int itemCount, false );
            double rightValue = item.GetAverageValue( 1, out itemCount, false );
            // The diff here is left minus right over every item, not just the selected one, with
            // both sides rounded to 3 places.
            double diff = NumberHelper.Round( leftValue, 3 ) - NumberHelper.Round( rightValue, 3 );
            if( diff < minDiff )
            {
                minDiff = diff;
            }

            if( diff > maxDiff )
            {
                maxDiff = diff;
            }

            sum += diff;
            sumOfSquares += diff * diff;
        }

        double average = sum / mItems.Count;
        double rms = Math.Sqrt( sumOfSquares / mItems.Count );
        // Average goes to mLblLeftMin, max to mLblRightSigma, min to mLblLeftMax and RMS to
        // mLblMaxPosOnLeft.
        mLblLeftMin.Text = NumberHelper.Format( average, 3 );
        mLblRightSigma.Text = NumberHelper.Format( maxDiff, 3 );
        mLblLeftMax.Text = NumberHelper.Format( minDiff, 3 );
        mLblMaxPosOnLeft.Text = NumberHelper.Format( rms, 3 );
    }

    private class StatValues
    {
        internal double Amount { get; set; }

        internal int Count { get; set; }

        internal int Index { get; set; }
    }
}
