using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Input;
using C1.Win.C1Themes;
using ChunkBounds = ValueGridNumberBox;

partial class ValueGridForm
{
    private IContainer components;
    private C1ThemeController mThemeController;
    private C1Button mBtnOutput;
    private Label mLblSegmentIndex;
    private TableLayoutPanel mPanel1;
    private Label mLblMaxPosOnLeft;
    private Label mLblMaxPosOnRight;
    private Label mLblLeftGap;
    private Label mLblLeftMin;
    private Label mLblLeftMax;
    private Label mLblLeftAve;
    private Label mLblLeftSigma;
    private Label mLblLeftRailGapPos;
    private Label mLblRightSigma;
    private TableLayoutPanel mPanel2;
    private Label mLblLeftGapTies;
    private Label mLblRailGap;
    private Label mLblRightRailGapPos;
    private Label mLblRightGapTies;
    private Label mLblRightRailGapCount;
    private TableLayoutPanel mPanel3;
    private Label mLblTrackGaugeLeft;
    private Label mLblTrackGaugeMax;
    private Label mLblTrackGaugeRight;
    private Label mLblTrackGaugeMin;
    private Label mLblTrackGaugeAve;
    private C1Button mBtnOutputCsv;
    private TableLayoutPanel mPanel4;
    private Label mLblRightTotal;
    private Label mLblRightTotalCountCaption;
    private Label mLblRightTotalValue;
    private Label mLblRightTotalValueCaption;
    private Label mLblRightTotalCount;
    private TableLayoutPanel mPanel5;
    private Label mLblLeftTotal;
    private Label mLblLeftTotalValue;
    private Label mLblLeftTotalCountCaption;
    private Label mLblLeftTotalValueCaption;
    private Label mLblLeftTotalCount;
    private Label mLblLeftRailPoint;
    private Label mLblRightRailPoint;
    private C1.Win.C1FlexGrid.C1FlexGrid mGrdLeftRailPoint;
    private C1.Win.C1FlexGrid.C1FlexGrid mGridSegIndex;
    private Label mLblRightRailRange;
    private C1.Win.C1FlexGrid.C1FlexGrid mGrdRightRailPoint;
    private FlowLayoutPanel mFlexRowLine1;
    private Label mLblReferenceFrame;
    private ChunkBounds mNumReferenceRady;
    private Label mLblCoordinateFileName;
    private ValueGridNumberBox mNumTieIntervalThreshold;
    private C1Button mBtnReferenceFile;
    private Panel mPanelMain;
    private C1Button mBtnReport;
    private C1Button mBtnExportRanges;
    private C1Button mBtnSearchResult;

    protected override void Dispose( bool disposing )
    {
        if( disposing && components != null )
        {
            components.Dispose();
        }

        base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager( typeof( ValueGridForm ) );
        this.mThemeController = new C1ThemeController();
        this.mBtnOutput = new C1Button();
        this.mLblSegmentIndex = new Label();
        this.mPanel1 = new TableLayoutPanel();
        this.mLblMaxPosOnLeft = new Label();
        this.mLblMaxPosOnRight = new Label();
        this.mLblLeftGap = new Label();
        this.mLblLeftMin = new Label();
        this.mLblLeftMax = new Label();
        this.mLblLeftAve = new Label();
        this.mLblLeftSigma = new Label();
        this.mLblLeftRailGapPos = new Label();
        this.mLblRightSigma = new Label();
        this.mPanel2 = new TableLayoutPanel();
        this.mLblLeftGapTies = new Label();
        this.mLblRailGap = new Label();
        this.mLblRightRailGapPos = new Label();
        this.mLblRightGapTies = new Label();
        this.mLblRightRailGapCount = new Label();
        this.mPanel3 = new TableLayoutPanel();
        this.mLblTrackGaugeLeft = new Label();
        this.mLblTrackGaugeMax = new Label();
        this.mLblTrackGaugeRight = new Label();
        this.mLblTrackGaugeMin = new Label();
        this.mLblTrackGaugeAve = new Label();
        this.mBtnOutputCsv = new C1Button();
        this.mPanel4 = new TableLayoutPanel();
        this.mLblRightTotal = new Label();
        this.mLblRightTotalCountCaption = new Label();
        this.mLblRightTotalValue = new Label();
        this.mLblRightTotalValueCaption = new Label();
        this.mLblRightTotalCount = new Label();
        this.mPanel5 = new TableLayoutPanel();
        this.mLblLeftTotal = new Label();
        this.mLblLeftTotalValue = new Label();
        this.mLblLeftTotalCountCaption = new Label();
        this.mLblLeftTotalValueCaption = new Label();
        this.mLblLeftTotalCount = new Label();
        this.mLblLeftRailPoint = new Label();
        this.mLblRightRailPoint = new Label();
        this.mGrdLeftRailPoint = new C1.Win.C1FlexGrid.C1FlexGrid();
        this.mGridSegIndex = new C1.Win.C1FlexGrid.C1FlexGrid();
        this.mLblRightRailRange = new Label();
        this.mGrdRightRailPoint = new C1.Win.C1FlexGrid.C1FlexGrid();
        this.mFlexRowLine1 = new FlowLayoutPanel();
        this.mLblReferenceFrame = new Label();
        this.mNumReferenceRady = new ChunkBounds();
        this.mLblCoordinateFileName = new Label();
        this.mNumTieIntervalThreshold = new ValueGridNumberBox();
        this.mBtnReferenceFile = new C1Button();
        this.mPanelMain = new Panel();
        this.mBtnReport = new C1Button();
        this.mBtnExportRanges = new C1Button();
        this.mBtnSearchResult = new C1Button();
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mThemeController ) ).BeginInit();
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mBtnOutput ) ).BeginInit();
        this.mPanel1.SuspendLayout();
        this.mPanel2.SuspendLayout();
        this.mPanel3.SuspendLayout();
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mBtnOutputCsv ) ).BeginInit();
        this.mPanel4.SuspendLayout();
        this.mPanel5.SuspendLayout();
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mGrdLeftRailPoint ) ).BeginInit();
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mGridSegIndex ) ).BeginInit();
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mGrdRightRailPoint ) ).BeginInit();
        this.mFlexRowLine1.SuspendLayout();
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mNumTieIntervalThreshold ) ).BeginInit();
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mBtnReferenceFile ) ).BeginInit();
        this.mPanelMain.SuspendLayout();
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mBtnReport ) ).BeginInit();
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mBtnExportRanges ) ).BeginInit();
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mBtnSearchResult ) ).BeginInit();
        this.SuspendLayout();
        // 
        // mBtnOutput
        // 
        this.mBtnOutput.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Bottom | AnchorStyles.Left ) ) );
        this.mBtnOutput.ImeMode = ImeMode.NoControl;
        this.mBtnOutput.Location = new System.Drawing.Point( 0, 364 );
        this.mBtnOutput.Name = "mBtnOutput";
        this.mBtnOutput.Size = new System.Drawing.Size( 96, 20 );
        this.mBtnOutput.TabIndex = 6;
        this.mBtnOutput.Text = "Web表用ファイル作成";
        this.mThemeController.SetTheme( this.mBtnOutput, "(ja-JP, International)" );
        this.mBtnOutput.UseVisualStyleBackColor = true;
        this.mBtnOutput.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
        this.mBtnOutput.Click += new System.EventHandler( this.OnBtnOutputClick );
        // 
        // mLblSegmentIndex
        // 
        this.mLblSegmentIndex.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Bottom | AnchorStyles.Left ) ) );
        this.mLblSegmentIndex.BorderStyle = BorderStyle.Fixed3D;
        this.mLblSegmentIndex.Location = new System.Drawing.Point( 0, 421 );
        this.mLblSegmentIndex.Name = "mLblSegmentIndex";
        this.mLblSegmentIndex.Size = new System.Drawing.Size( 767, 2 );
        this.mLblSegmentIndex.TabIndex = 12;
        this.mThemeController.SetTheme( this.mLblSegmentIndex, "(ja-JP, International)" );
        // 
        // mPanel1
        // 
        this.mPanel1.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Bottom | AnchorStyles.Left ) ) );
        this.mPanel1.ColumnCount = 9;
        this.mPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 40F ) );
        this.mPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 64F ) );
        this.mPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 64F ) );
        this.mPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 64F ) );
        this.mPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 64F ) );
        this.mPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 64F ) );
        this.mPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 64F ) );
        this.mPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 64F ) );
        this.mPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 149F ) );
        this.mPanel1.Controls.Add( this.mLblMaxPosOnLeft, 8, 0 );
        this.mPanel1.Controls.Add( this.mLblMaxPosOnRight, 7, 0 );
        this.mPanel1.Controls.Add( this.mLblLeftGap, 0, 0 );
        this.mPanel1.Controls.Add( this.mLblLeftMin, 2, 0 );
        this.mPanel1.Controls.Add( this.mLblLeftMax, 6, 0 );
        this.mPanel1.Controls.Add( this.mLblLeftAve, 5, 0 );
        this.mPanel1.Controls.Add( this.mLblLeftSigma, 1, 0 );
        this.mPanel1.Controls.Add( this.mLblLeftRailGapPos, 3, 0 );
        this.mPanel1.Controls.Add( this.mLblRightSigma, 4, 0 );
        this.mPanel1.Location = new System.Drawing.Point( 0, 427 );
        this.mPanel1.Name = "mPanel1";
        this.mPanel1.RowCount = 1;
        this.mPanel1.RowStyles.Add( new RowStyle( SizeType.Absolute, 25F ) );
        this.mPanel1.Size = new System.Drawing.Size( 560, 25 );
        this.mPanel1.TabIndex = 13;
        this.mThemeController.SetTheme( this.mPanel1, "(ja-JP, International)" );
        // 
        // mLblMaxPosOnLeft
        // 
        this.mLblMaxPosOnLeft.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left ) ) );
        this.mLblMaxPosOnLeft.BorderStyle = BorderStyle.Fixed3D;
        this.mLblMaxPosOnLeft.ImeMode = ImeMode.NoControl;
        this.mLblMaxPosOnLeft.Location = new System.Drawing.Point( 488, 2 );
        this.mLblMaxPosOnLeft.Margin = new Padding( 0 );
        this.mLblMaxPosOnLeft.Name = "mLblMaxPosOnLeft";
        this.mLblMaxPosOnLeft.Size = new System.Drawing.Size( 58, 21 );
        this.mLblMaxPosOnLeft.TabIndex = 8;
        this.mLblMaxPosOnLeft.TextAlign = ContentAlignment.MiddleRight;
        this.mThemeController.SetTheme( this.mLblMaxPosOnLeft, "(ja-JP, International)" );
        // 
        // mLblMaxPosOnRight
        // 
        this.mLblMaxPosOnRight.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Right ) ) );
        this.mLblMaxPosOnRight.AutoSize = true;
        this.mLblMaxPosOnRight.ImeMode = ImeMode.NoControl;
        this.mLblMaxPosOnRight.Location = new System.Drawing.Point( 450, 5 );
        this.mLblMaxPosOnRight.Margin = new Padding( 8, 0, 0, 0 );
        this.mLblMaxPosOnRight.Name = "mLblMaxPosOnRight";
        this.mLblMaxPosOnRight.Size = new System.Drawing.Size( 38, 15 );
        this.mLblMaxPosOnRight.TabIndex = 7;
        this.mLblMaxPosOnRight.Text = "(最大)";
        this.mThemeController.SetTheme( this.mLblMaxPosOnRight, "(ja-JP, International)" );
        // 
        // mLblLeftGap
        // 
        this.mLblLeftGap.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Right ) ) );
        this.mLblLeftGap.AutoSize = true;
        this.mLblLeftGap.ImeMode = ImeMode.NoControl;
        this.mLblLeftGap.Location = new System.Drawing.Point( 21, 5 );
        this.mLblLeftGap.Margin = new Padding( 0 );
        this.mLblLeftGap.Name = "mLblLeftGap";
        this.mLblLeftGap.Size = new System.Drawing.Size( 19, 15 );
        this.mLblLeftGap.TabIndex = 0;
        this.mLblLeftGap.Text = "軸距";
        this.mThemeController.SetTheme( this.mLblLeftGap, "(ja-JP, International)" );
        // 
        // mLblLeftMin
        // 
        this.mLblLeftMin.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left ) ) );
        this.mLblLeftMin.BorderStyle = BorderStyle.Fixed3D;
        this.mLblLeftMin.ImeMode = ImeMode.NoControl;
        this.mLblLeftMin.Location = new System.Drawing.Point( 104, 2 );
        this.mLblLeftMin.Margin = new Padding( 0 );
        this.mLblLeftMin.Name = "mLblLeftMin";
        this.mLblLeftMin.Size = new System.Drawing.Size( 58, 21 );
        this.mLblLeftMin.TabIndex = 2;
        this.mLblLeftMin.TextAlign = ContentAlignment.MiddleRight;
        this.mThemeController.SetTheme( this.mLblLeftMin, "(ja-JP, International)" );
        // 
        // mLblLeftMax
        // 
        this.mLblLeftMax.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left ) ) );
        this.mLblLeftMax.BorderStyle = BorderStyle.Fixed3D;
        this.mLblLeftMax.ImeMode = ImeMode.NoControl;
        this.mLblLeftMax.Location = new System.Drawing.Point( 360, 2 );
        this.mLblLeftMax.Margin = new Padding( 0 );
        this.mLblLeftMax.Name = "mLblLeftMax";
        this.mLblLeftMax.Size = new System.Drawing.Size( 58, 21 );
        this.mLblLeftMax.TabIndex = 6;
        this.mLblLeftMax.TextAlign = ContentAlignment.MiddleRight;
        this.mThemeController.SetTheme( this.mLblLeftMax, "(ja-JP, International)" );
        // 
        // mLblLeftAve
        // 
        this.mLblLeftAve.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Right ) ) );
        this.mLblLeftAve.AutoSize = true;
        this.mLblLeftAve.ImeMode = ImeMode.NoControl;
        this.mLblLeftAve.Location = new System.Drawing.Point( 312, 5 );
        this.mLblLeftAve.Margin = new Padding( 8, 0, 0, 0 );
        this.mLblLeftAve.Name = "mLblLeftAve";
        this.mLblLeftAve.Size = new System.Drawing.Size( 48, 15 );
        this.mLblLeftAve.TabIndex = 5;
        this.mLblLeftAve.Text = "平均値";
        this.mThemeController.SetTheme( this.mLblLeftAve, "(ja-JP, International)" );
        // 
        // mLblLeftSigma
        // 
        this.mLblLeftSigma.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Right ) ) );
        this.mLblLeftSigma.AutoSize = true;
        this.mLblLeftSigma.ImeMode = ImeMode.NoControl;
        this.mLblLeftSigma.Location = new System.Drawing.Point( 68, 5 );
        this.mLblLeftSigma.Margin = new Padding( 8, 0, 0, 0 );
        this.mLblLeftSigma.Name = "mLblLeftSigma";
        this.mLblLeftSigma.Size = new System.Drawing.Size( 36, 15 );
        this.mLblLeftSigma.TabIndex = 1;
        this.mLblLeftSigma.Text = "σ（左）";
        this.mThemeController.SetTheme( this.mLblLeftSigma, "(ja-JP, International)" );
        // 
        // mLblLeftRailGapPos
        // 
        this.mLblLeftRailGapPos.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Right ) ) );
        this.mLblLeftRailGapPos.AutoSize = true;
        this.mLblLeftRailGapPos.ImeMode = ImeMode.NoControl;
        this.mLblLeftRailGapPos.Location = new System.Drawing.Point( 184, 5 );
        this.mLblLeftRailGapPos.Margin = new Padding( 8, 0, 0, 0 );
        this.mLblLeftRailGapPos.Name = "mLblLeftRailGapPos";
        this.mLblLeftRailGapPos.Size = new System.Drawing.Size( 48, 15 );
        this.mLblLeftRailGapPos.TabIndex = 3;
        this.mLblLeftRailGapPos.Text = "最小値";
        this.mThemeController.SetTheme( this.mLblLeftRailGapPos, "(ja-JP, International)" );
        // 
        // mLblRightSigma
        // 
        this.mLblRightSigma.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left ) ) );
        this.mLblRightSigma.BorderStyle = BorderStyle.Fixed3D;
        this.mLblRightSigma.ImeMode = ImeMode.NoControl;
        this.mLblRightSigma.Location = new System.Drawing.Point( 232, 2 );
        this.mLblRightSigma.Margin = new Padding( 0 );
        this.mLblRightSigma.Name = "mLblRightSigma";
        this.mLblRightSigma.Size = new System.Drawing.Size( 58, 21 );
        this.mLblRightSigma.TabIndex = 4;
        this.mLblRightSigma.TextAlign = ContentAlignment.MiddleRight;
        this.mThemeController.SetTheme( this.mLblRightSigma, "(ja-JP, International)" );
        // 
        // mPanel2
        // 
        this.mPanel2.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Bottom | AnchorStyles.Left ) ) );
        this.mPanel2.ColumnCount = 5;
        this.mPanel2.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 64F ) );
        this.mPanel2.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 58F ) );
        this.mPanel2.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 48F ) );
        this.mPanel2.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 72F ) );
        this.mPanel2.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 86F ) );
        this.mPanel2.Controls.Add( this.mLblLeftGapTies, 0, 0 );
        this.mPanel2.Controls.Add( this.mLblRailGap, 1, 0 );
        this.mPanel2.Controls.Add( this.mLblRightRailGapPos, 4, 0 );
        this.mPanel2.Controls.Add( this.mLblRightGapTies, 3, 0 );
        this.mPanel2.Controls.Add( this.mLblRightRailGapCount, 2, 0 );
        this.mPanel2.Location = new System.Drawing.Point( 438, 390 );
        this.mPanel2.Name = "mPanel2";
        this.mPanel2.RowCount = 1;
        this.mPanel2.RowStyles.Add( new RowStyle( SizeType.Absolute, 25F ) );
        this.mPanel2.Size = new System.Drawing.Size( 326, 25 );
        this.mPanel2.TabIndex = 11;
        this.mThemeController.SetTheme( this.mPanel2, "(ja-JP, International)" );
        // 
        // mLblLeftGapTies
        // 
        this.mLblLeftGapTies.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left ) ) );
        this.mLblLeftGapTies.AutoSize = true;
        this.mLblLeftGapTies.ImeMode = ImeMode.NoControl;
        this.mLblLeftGapTies.Location = new System.Drawing.Point( 0, 5 );
        this.mLblLeftGapTies.Margin = new Padding( 0 );
        this.mLblLeftGapTies.Name = "mLblLeftGapTies";
        this.mLblLeftGapTies.Size = new System.Drawing.Size( 50, 15 );
        this.mLblLeftGapTies.TabIndex = 0;
        this.mLblLeftGapTies.Text = ResourceStrings.Get( 53413 );
        this.mThemeController.SetTheme( this.mLblLeftGapTies, "(ja-JP, International)" );
        // 
        // mLblRailGap
        // 
        this.mLblRailGap.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Right ) ) );
        this.mLblRailGap.AutoSize = true;
        this.mLblRailGap.ImeMode = ImeMode.NoControl;
        this.mLblRailGap.Location = new System.Drawing.Point( 86, 5 );
        this.mLblRailGap.Margin = new Padding( 0 );
        this.mLblRailGap.Name = "mLblRailGap";
        this.mLblRailGap.Size = new System.Drawing.Size( 36, 15 );
        this.mLblRailGap.TabIndex = 1;
        this.mLblRailGap.Text = ResourceStrings.Get( 53407 );
        this.mThemeController.SetTheme( this.mLblRailGap, "(ja-JP, International)" );
        // 
        // mLblRightRailGapPos
        // 
        this.mLblRightRailGapPos.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left ) ) );
        this.mLblRightRailGapPos.BorderStyle = BorderStyle.Fixed3D;
        this.mLblRightRailGapPos.ImeMode = ImeMode.NoControl;
        this.mLblRightRailGapPos.Location = new System.Drawing.Point( 242, 2 );
        this.mLblRightRailGapPos.Margin = new Padding( 0 );
        this.mLblRightRailGapPos.Name = "mLblRightRailGapPos";
        this.mLblRightRailGapPos.Size = new System.Drawing.Size( 64, 21 );
        this.mLblRightRailGapPos.TabIndex = 4;
        this.mLblRightRailGapPos.TextAlign = ContentAlignment.MiddleRight;
        this.mThemeController.SetTheme( this.mLblRightRailGapPos, "(ja-JP, International)" );
        // 
        // mLblRightGapTies
        // 
        this.mLblRightGapTies.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Right ) ) );
        this.mLblRightGapTies.AutoSize = true;
        this.mLblRightGapTies.ImeMode = ImeMode.NoControl;
        this.mLblRightGapTies.Location = new System.Drawing.Point( 182, 5 );
        this.mLblRightGapTies.Margin = new Padding( 8, 0, 0, 0 );
        this.mLblRightGapTies.Name = "mLblRightGapTies";
        this.mLblRightGapTies.Size = new System.Drawing.Size( 60, 15 );
        this.mLblRightGapTies.TabIndex = 3;
        this.mLblRightGapTies.Text = ResourceStrings.Get( 53324 );
        this.mThemeController.SetTheme( this.mLblRightGapTies, "(ja-JP, International)" );
        // 
        // mLblRightRailGapCount
        // 
        this.mLblRightRailGapCount.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left ) ) );
        this.mLblRightRailGapCount.BorderStyle = BorderStyle.Fixed3D;
        this.mLblRightRailGapCount.ImeMode = ImeMode.NoControl;
        this.mLblRightRailGapCount.Location = new System.Drawing.Point( 122, 2 );
        this.mLblRightRailGapCount.Margin = new Padding( 0 );
        this.mLblRightRailGapCount.Name = ResourceStrings.Get( 53342 );
        this.mLblRightRailGapCount.Size = new System.Drawing.Size( 48, 21 );
        this.mLblRightRailGapCount.TabIndex = 2;
        this.mLblRightRailGapCount.TextAlign = ContentAlignment.MiddleRight;
        this.mThemeController.SetTheme( this.mLblRightRailGapCount, "(ja-JP, International)" );
        // 
        // mPanel3
        // 
        this.mPanel3.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Bottom | AnchorStyles.Left ) ) );
        this.mPanel3.ColumnCount = 5;
        this.mPanel3.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 58F ) );
        this.mPanel3.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 64F ) );
        this.mPanel3.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 48F ) );
        this.mPanel3.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 72F ) );
        this.mPanel3.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 88F ) );
        this.mPanel3.Controls.Add( this.mLblTrackGaugeLeft, 0, 0 );
        this.mPanel3.Controls.Add( this.mLblTrackGaugeMax, 4, 0 );
        this.mPanel3.Controls.Add( this.mLblTrackGaugeRight, 1, 0 );
        this.mPanel3.Controls.Add( this.mLblTrackGaugeMin, 3, 0 );
        this.mPanel3.Controls.Add( this.mLblTrackGaugeAve, 2, 0 );
        this.mPanel3.Location = new System.Drawing.Point( 104, 390 );
        this.mPanel3.Name = "mPanel3";
        this.mPanel3.RowCount = 1;
        this.mPanel3.RowStyles.Add( new RowStyle( SizeType.Absolute, 25F ) );
        this.mPanel3.Size = new System.Drawing.Size( 328, 25 );
        this.mPanel3.TabIndex = 10;
        this.mThemeController.SetTheme( this.mPanel3, "(ja-JP, International)" );
        // 
        // mLblTrackGaugeLeft
        // 
        this.mLblTrackGaugeLeft.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left ) ) );
        this.mLblTrackGaugeLeft.AutoSize = true;
        this.mLblTrackGaugeLeft.ImeMode = ImeMode.NoControl;
        this.mLblTrackGaugeLeft.Location = new System.Drawing.Point( 0, 5 );
        this.mLblTrackGaugeLeft.Margin = new Padding( 0 );
        this.mLblTrackGaugeLeft.Name = "mLblTrackGaugeLeft";
        this.mLblTrackGaugeLeft.Size = new System.Drawing.Size( 50, 15 );
        this.mLblTrackGaugeLeft.TabIndex = 0;
        this.mLblTrackGaugeLeft.Text = ResourceStrings.Get( 53413 );
        this.mThemeController.SetTheme( this.mLblTrackGaugeLeft, "(ja-JP, International)" );
        // 
        // mLblTrackGaugeMax
        // 
        this.mLblTrackGaugeMax.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left ) ) );
        this.mLblTrackGaugeMax.BorderStyle = BorderStyle.Fixed3D;
        this.mLblTrackGaugeMax.ImeMode = ImeMode.NoControl;
        this.mLblTrackGaugeMax.Location = new System.Drawing.Point( 242, 2 );
        this.mLblTrackGaugeMax.Margin = new Padding( 0 );
        this.mLblTrackGaugeMax.Name = "mLblTrackGaugeMax";
        this.mLblTrackGaugeMax.Size = new System.Drawing.Size( 64, 21 );
        this.mLblTrackGaugeMax.TabIndex = 4;
        this.mLblTrackGaugeMax.TextAlign = ContentAlignment.MiddleRight;
        this.mThemeController.SetTheme( this.mLblTrackGaugeMax, "(ja-JP, International)" );
        // 
        // mLblTrackGaugeRight
        // 
        this.mLblTrackGaugeRight.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Right ) ) );
        this.mLblTrackGaugeRight.AutoSize = true;
        this.mLblTrackGaugeRight.ImeMode = ImeMode.NoControl;
        this.mLblTrackGaugeRight.Location = new System.Drawing.Point( 86, 5 );
        this.mLblTrackGaugeRight.Margin = new Padding( 0 );
        this.mLblTrackGaugeRight.Name = "mLblTrackGaugeRight";
        this.mLblTrackGaugeRight.Size = new System.Drawing.Size( 36, 15 );
        this.mLblTrackGaugeRight.TabIndex = 1;
        this.mLblTrackGaugeRight.Text = ResourceStrings.Get( 53407 );
        this.mThemeController.SetTheme( this.mLblTrackGaugeRight, "(ja-JP, International)" );
        // 
        // mLblTrackGaugeMin
        // 
        this.mLblTrackGaugeMin.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Right ) ) );
        this.mLblTrackGaugeMin.AutoSize = true;
        this.mLblTrackGaugeMin.ImeMode = ImeMode.NoControl;
        this.mLblTrackGaugeMin.Location = new System.Drawing.Point( 182, 5 );
        this.mLblTrackGaugeMin.Margin = new Padding( 8, 0, 0, 0 );
        this.mLblTrackGaugeMin.Name = "mLblTrackGaugeMin";
        this.mLblTrackGaugeMin.Size = new System.Drawing.Size( 60, 15 );
        this.mLblTrackGaugeMin.TabIndex = 3;
        this.mLblTrackGaugeMin.Text = ResourceStrings.Get( 53324 );
        this.mThemeController.SetTheme( this.mLblTrackGaugeMin, "(ja-JP, International)" );
        // 
        // mLblTrackGaugeAve
        // 
        this.mLblTrackGaugeAve.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left ) ) );
        this.mLblTrackGaugeAve.BorderStyle = BorderStyle.Fixed3D;
        this.mLblTrackGaugeAve.ImeMode = ImeMode.NoControl;
        this.mLblTrackGaugeAve.Location = new System.Drawing.Point( 122, 2 );
        this.mLblTrackGaugeAve.Margin = new Padding( 0 );
        this.mLblTrackGaugeAve.Name = "mLblTrackGaugeAve";
        this.mLblTrackGaugeAve.Size = new System.Drawing.Size( 48, 21 );
        this.mLblTrackGaugeAve.TabIndex = 2;
        this.mLblTrackGaugeAve.TextAlign = ContentAlignment.MiddleRight;
        this.mThemeController.SetTheme( this.mLblTrackGaugeAve, "(ja-JP, International)" );
        // 
        // mBtnOutputCsv
        // 
        this.mBtnOutputCsv.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Bottom | AnchorStyles.Left ) ) );
        this.mBtnOutputCsv.ImeMode = ImeMode.NoControl;
        this.mBtnOutputCsv.Location = new System.Drawing.Point( 645, 431 );
        this.mBtnOutputCsv.Name = "mBtnOutputCsv";
        this.mBtnOutputCsv.Size = new System.Drawing.Size( 120, 20 );
        this.mBtnOutputCsv.TabIndex = 15;
        this.mBtnOutputCsv.Text = "WEB表用データ保存";
        this.mThemeController.SetTheme( this.mBtnOutputCsv, "(ja-JP, International)" );
        this.mBtnOutputCsv.UseVisualStyleBackColor = true;
        this.mBtnOutputCsv.Click += new System.EventHandler( this.OnBtnOutputCsvClick );
        // 
        // mPanel4
        // 
        this.mPanel4.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Bottom | AnchorStyles.Left ) ) );
        this.mPanel4.ColumnCount = 5;
        this.mPanel4.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 64F ) );
        this.mPanel4.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 58F ) );
        this.mPanel4.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 48F ) );
        this.mPanel4.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 72F ) );
        this.mPanel4.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 86F ) );
        this.mPanel4.Controls.Add( this.mLblRightTotal, 0, 0 );
        this.mPanel4.Controls.Add( this.mLblRightTotalCountCaption, 1, 0 );
        this.mPanel4.Controls.Add( this.mLblRightTotalValue, 4, 0 );
        this.mPanel4.Controls.Add( this.mLblRightTotalValueCaption, 3, 0 );
        this.mPanel4.Controls.Add( this.mLblRightTotalCount, 2, 0 );
        this.mPanel4.Location = new System.Drawing.Point( 438, 365 );
        this.mPanel4.Name = ResourceStrings.Get( 40264 );
        this.mPanel4.RowCount = 1;
        this.mPanel4.RowStyles.Add( new RowStyle( SizeType.Absolute, 25F ) );
        this.mPanel4.Size = new System.Drawing.Size( 326, 25 );
        this.mPanel4.TabIndex = 8;
        this.mThemeController.SetTheme( this.mPanel4, "(ja-JP, International)" );
        // 
        // mLblRightTotal
        // 
        this.mLblRightTotal.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left ) ) );
        this.mLblRightTotal.AutoSize = true;
        this.mLblRightTotal.ImeMode = ImeMode.NoControl;
        this.mLblRightTotal.Location = new System.Drawing.Point( 0, 5 );
        this.mLblRightTotal.Margin = new Padding( 0 );
        this.mLblRightTotal.Name = ResourceStrings.Get( 54211 );
        this.mLblRightTotal.Size = new System.Drawing.Size( 31, 15 );
        this.mLblRightTotal.TabIndex = 0;
        this.mLblRightTotal.Text = ResourceStrings.Get( 54746 );
        this.mThemeController.SetTheme( this.mLblRightTotal, "(ja-JP, International)" );
        // 
        // mLblRightTotalCountCaption
        // 
        this.mLblRightTotalCountCaption.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Right ) ) );
        this.mLblRightTotalCountCaption.AutoSize = true;
        this.mLblRightTotalCountCaption.ImeMode = ImeMode.NoControl;
        this.mLblRightTotalCountCaption.Location = new System.Drawing.Point( 86, 5 );
        this.mLblRightTotalCountCaption.Margin = new Padding( 0 );
        this.mLblRightTotalCountCaption.Name = ResourceStrings.Get( 54233 );
        this.mLblRightTotalCountCaption.Size = new System.Drawing.Size( 36, 15 );
        this.mLblRightTotalCountCaption.TabIndex = 1;
        this.mLblRightTotalCountCaption.Text = ResourceStrings.Get( 53407 );
        this.mThemeController.SetTheme( this.mLblRightTotalCountCaption, "(ja-JP, International)" );
        // 
        // mLblRightTotalValue
        // 
        this.mLblRightTotalValue.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left ) ) );
        this.mLblRightTotalValue.BorderStyle = BorderStyle.Fixed3D;
        this.mLblRightTotalValue.ImeMode = ImeMode.NoControl;
        this.mLblRightTotalValue.Location = new System.Drawing.Point( 242, 2 );
        this.mLblRightTotalValue.Margin = new Padding( 0 );
        this.mLblRightTotalValue.Name = ResourceStrings.Get( 54180 );
        this.mLblRightTotalValue.Size = new System.Drawing.Size( 64, 21 );
        this.mLblRightTotalValue.TabIndex = 4;
        this.mLblRightTotalValue.TextAlign = ContentAlignment.MiddleRight;
        this.mThemeController.SetTheme( this.mLblRightTotalValue, "(ja-JP, International)" );
        // 
        // mLblRightTotalValueCaption
        // 
        this.mLblRightTotalValueCaption.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Right ) ) );
        this.mLblRightTotalValueCaption.AutoSize = true;
        this.mLblRightTotalValueCaption.ImeMode = ImeMode.NoControl;
        this.mLblRightTotalValueCaption.Location = new System.Drawing.Point( 182, 5 );
        this.mLblRightTotalValueCaption.Margin = new Padding( 8, 0, 0, 0 );
        this.mLblRightTotalValueCaption.Name = ResourceStrings.Get( 54198 );
        this.mLblRightTotalValueCaption.Size = new System.Drawing.Size( 60, 15 );
        this.mLblRightTotalValueCaption.TabIndex = 3;
        this.mLblRightTotalValueCaption.Text = ResourceStrings.Get( 53324 );
        this.mThemeController.SetTheme( this.mLblRightTotalValueCaption, "(ja-JP, International)" );
        // 
        // mLblRightTotalCount
        // 
        this.mLblRightTotalCount.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left ) ) );
        this.mLblRightTotalCount.BorderStyle = BorderStyle.Fixed3D;
        this.mLblRightTotalCount.ImeMode = ImeMode.NoControl;
        this.mLblRightTotalCount.Location = new System.Drawing.Point( 122, 2 );
        this.mLblRightTotalCount.Margin = new Padding( 0 );
        this.mLblRightTotalCount.Name = ResourceStrings.Get( 54147 );
        this.mLblRightTotalCount.Size = new System.Drawing.Size( 48, 21 );
        this.mLblRightTotalCount.TabIndex = 2;
        this.mLblRightTotalCount.TextAlign = ContentAlignment.MiddleRight;
        this.mThemeController.SetTheme( this.mLblRightTotalCount, "(ja-JP, International)" );
        // 
        // mPanel5
        // 
        this.mPanel5.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Bottom | AnchorStyles.Left ) ) );
        this.mPanel5.ColumnCount = 5;
        this.mPanel5.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 58F ) );
        this.mPanel5.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 64F ) );
        this.mPanel5.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 48F ) );
        this.mPanel5.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 72F ) );
        this.mPanel5.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 88F ) );
        this.mPanel5.Controls.Add( this.mLblLeftTotal, 0, 0 );
        this.mPanel5.Controls.Add( this.mLblLeftTotalValue, 4, 0 );
        this.mPanel5.Controls.Add( this.mLblLeftTotalCountCaption, 1, 0 );
        this.mPanel5.Controls.Add( this.mLblLeftTotalValueCaption, 3, 0 );
        this.mPanel5.Controls.Add( this.mLblLeftTotalCount, 2, 0 );
        this.mPanel5.Location = new System.Drawing.Point( 104, 365 );
        this.mPanel5.Name = ResourceStrings.Get( 32816 );
        this.mPanel5.RowCount = 1;
        this.mPanel5.RowStyles.Add( new RowStyle( SizeType.Absolute, 25F ) );
        this.mPanel5.Size = new System.Drawing.Size( 328, 25 );
        this.mPanel5.TabIndex = 7;
        this.mThemeController.SetTheme( this.mPanel5, "(ja-JP, International)" );
        // 
        // mLblLeftTotal
        // 
        this.mLblLeftTotal.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left ) ) );
        this.mLblLeftTotal.AutoSize = true;
        this.mLblLeftTotal.ImeMode = ImeMode.NoControl;
        this.mLblLeftTotal.Location = new System.Drawing.Point( 0, 5 );
        this.mLblLeftTotal.Margin = new Padding( 0 );
        this.mLblLeftTotal.Name = ResourceStrings.Get( 54167 );
        this.mLblLeftTotal.Size = new System.Drawing.Size( 31, 15 );
        this.mLblLeftTotal.TabIndex = 0;
        this.mLblLeftTotal.Text = ResourceStrings.Get( 54746 );
        this.mThemeController.SetTheme( this.mLblLeftTotal, "(ja-JP, International)" );
        // 
        // mLblLeftTotalValue
        // 
        this.mLblLeftTotalValue.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left ) ) );
        this.mLblLeftTotalValue.BorderStyle = BorderStyle.Fixed3D;
        this.mLblLeftTotalValue.ImeMode = ImeMode.NoControl;
        this.mLblLeftTotalValue.Location = new System.Drawing.Point( 242, 2 );
        this.mLblLeftTotalValue.Margin = new Padding( 0 );
        this.mLblLeftTotalValue.Name = ResourceStrings.Get( 54125 );
        this.mLblLeftTotalValue.Size = new System.Drawing.Size( 64, 21 );
        this.mLblLeftTotalValue.TabIndex = 4;
        this.mLblLeftTotalValue.TextAlign = ContentAlignment.MiddleRight;
        this.mThemeController.SetTheme( this.mLblLeftTotalValue, "(ja-JP, International)" );
        // 
        // mLblLeftTotalCountCaption
        // 
        this.mLblLeftTotalCountCaption.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Right ) ) );
        this.mLblLeftTotalCountCaption.AutoSize = true;
        this.mLblLeftTotalCountCaption.ImeMode = ImeMode.NoControl;
        this.mLblLeftTotalCountCaption.Location = new System.Drawing.Point( 86, 5 );
        this.mLblLeftTotalCountCaption.Margin = new Padding( 0 );
        this.mLblLeftTotalCountCaption.Name = ResourceStrings.Get( 54143 );
        this.mLblLeftTotalCountCaption.Size = new System.Drawing.Size( 36, 15 );
        this.mLblLeftTotalCountCaption.TabIndex = 1;
        this.mLblLeftTotalCountCaption.Text = ResourceStrings.Get( 53407 );
        this.mThemeController.SetTheme( this.mLblLeftTotalCountCaption, "(ja-JP, International)" );
        // 
        // mLblLeftTotalValueCaption
        // 
        this.mLblLeftTotalValueCaption.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Right ) ) );
        this.mLblLeftTotalValueCaption.AutoSize = true;
        this.mLblLeftTotalValueCaption.ImeMode = ImeMode.NoControl;
        this.mLblLeftTotalValueCaption.Location = new System.Drawing.Point( 182, 5 );
        this.mLblLeftTotalValueCaption.Margin = new Padding( 8, 0, 0, 0 );
        this.mLblLeftTotalValueCaption.Name = ResourceStrings.Get( 54319 );
        this.mLblLeftTotalValueCaption.Size = new System.Drawing.Size( 60, 15 );
        this.mLblLeftTotalValueCaption.TabIndex = 3;
        this.mLblLeftTotalValueCaption.Text = ResourceStrings.Get( 53324 );
        this.mThemeController.SetTheme( this.mLblLeftTotalValueCaption, "(ja-JP, International)" );
        // 
        // mLblLeftTotalCount
        // 
        this.mLblLeftTotalCount.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left ) ) );
        this.mLblLeftTotalCount.BorderStyle = BorderStyle.Fixed3D;
        this.mLblLeftTotalCount.ImeMode = ImeMode.NoControl;
        this.mLblLeftTotalCount.Location = new System.Drawing.Point( 122, 2 );
        this.mLblLeftTotalCount.Margin = new Padding( 0 );
        this.mLblLeftTotalCount.Name = ResourceStrings.Get( 54090 );
        this.mLblLeftTotalCount.Size = new System.Drawing.Size( 48, 21 );
        this.mLblLeftTotalCount.TabIndex = 2;
        this.mLblLeftTotalCount.TextAlign = ContentAlignment.MiddleRight;
        this.mThemeController.SetTheme( this.mLblLeftTotalCount, "(ja-JP, International)" );
        // 
        // mLblLeftRailPoint
        // 
        this.mLblLeftRailPoint.AutoSize = true;
        this.mLblLeftRailPoint.ImeMode = ImeMode.NoControl;
        this.mLblLeftRailPoint.Location = new System.Drawing.Point( 104, 0 );
        this.mLblLeftRailPoint.Name = "mLblLeftRailPoint";
        this.mLblLeftRailPoint.Size = new System.Drawing.Size( 41, 15 );
        this.mLblLeftRailPoint.TabIndex = 1;
        this.mLblLeftRailPoint.Text = "左軌道";
        this.mThemeController.SetTheme( this.mLblLeftRailPoint, "(ja-JP, International)" );
        // 
        // mLblRightRailPoint
        // 
        this.mLblRightRailPoint.AutoSize = true;
        this.mLblRightRailPoint.Location = new System.Drawing.Point( 0, 0 );
        this.mLblRightRailPoint.Name = "mLblRightRailPoint";
        this.mLblRightRailPoint.Size = new System.Drawing.Size( 43, 15 );
        this.mLblRightRailPoint.TabIndex = 0;
        this.mLblRightRailPoint.Text = "右軌道";
        this.mThemeController.SetTheme( this.mLblRightRailPoint, "(ja-JP, International)" );
        // 
        // mGrdLeftRailPoint
        // 
        this.mGrdLeftRailPoint.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
        this.mGrdLeftRailPoint.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
        this.mGrdLeftRailPoint.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
        this.mGrdLeftRailPoint.Anchor = ( ( AnchorStyles ) ( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
                    | AnchorStyles.Left ) ) );
        this.mGrdLeftRailPoint.AutoClipboard = true;
        this.mGrdLeftRailPoint.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
        this.mGrdLeftRailPoint.ClipboardCopyMode = C1.Win.C1FlexGrid.ClipboardCopyModeEnum.DataAndRowHeaders;
        this.mGrdLeftRailPoint.ColumnInfo = "9,0,0,0,0,90,Columns:";
        this.mGrdLeftRailPoint.ExtendLastCol = true;
        this.mGrdLeftRailPoint.Font = new Font( ResourceStrings.Get( 49065 ), 9F );
        this.mGrdLeftRailPoint.Location = new System.Drawing.Point( 106, 18 );
        this.mGrdLeftRailPoint.Name = "mGrdLeftRailPoint";
        this.mGrdLeftRailPoint.Rows.Count = 1;
        this.mGrdLeftRailPoint.Rows.DefaultSize = 22;
        this.mGrdLeftRailPoint.ScrollBars = ScrollBars.Vertical;
        this.mGrdLeftRailPoint.ScrollOptions = C1.Win.C1FlexGrid.ScrollFlags.DelayedScroll;
        this.mGrdLeftRailPoint.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.CellRange;
        this.mGrdLeftRailPoint.Size = new System.Drawing.Size( 326, 341 );
        this.mGrdLeftRailPoint.StyleInfo = resources.GetString( "mGrdLeftRailPoint.StyleInfo" );
        this.mGrdLeftRailPoint.TabIndex = 4;
        this.mThemeController.SetTheme( this.mGrdLeftRailPoint, "(ja-JP, International)" );
        this.mGrdLeftRailPoint.Tree.Column = 0;
        this.mGrdLeftRailPoint.Tree.Indent = 9;
        this.mGrdLeftRailPoint.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler( this.OnGrdLeftRailPointCellChecked );
        // 
        // mGridSegIndex
        // 
        this.mGridSegIndex.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
        this.mGridSegIndex.AllowEditing = false;
        this.mGridSegIndex.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
        this.mGridSegIndex.Anchor = ( ( AnchorStyles ) ( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
                    | AnchorStyles.Left ) ) );
        this.mGridSegIndex.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
        this.mGridSegIndex.ColumnInfo = "8,0,0,0,0,80,Columns:";
        this.mGridSegIndex.ExtendLastCol = true;
        this.mGridSegIndex.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
        this.mGridSegIndex.Font = new Font( ResourceStrings.Get( 49065 ), 9F );
        this.mGridSegIndex.Location = new System.Drawing.Point( 2, 18 );
        this.mGridSegIndex.Name = ResourceStrings.Get( 53960 );
        this.mGridSegIndex.Rows.Count = 0;
        this.mGridSegIndex.Rows.DefaultSize = 22;
        this.mGridSegIndex.Rows.Fixed = 0;
        this.mGridSegIndex.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
        this.mGridSegIndex.Size = new System.Drawing.Size( 94, 338 );
        this.mGridSegIndex.StyleInfo = resources.GetString( ResourceStrings.Get( 53953 ) );
        this.mGridSegIndex.TabIndex = 3;
        this.mThemeController.SetTheme( this.mGridSegIndex, "(ja-JP, International)" );
        this.mGridSegIndex.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler( this.OnGridSegIndexBeforeSelChange );
        this.mGridSegIndex.RowColChange += new System.EventHandler( this.OnGridSegIndexRowColChange );
        // 
        // mLblRightRailRange
        // 
        this.mLblRightRailRange.AutoSize = true;
        this.mLblRightRailRange.ImeMode = ImeMode.NoControl;
        this.mLblRightRailRange.Location = new System.Drawing.Point( 436, 2 );
        this.mLblRightRailRange.Name = ResourceStrings.Get( 54765 );
        this.mLblRightRailRange.Size = new System.Drawing.Size( 41, 15 );
        this.mLblRightRailRange.TabIndex = 2;
        this.mLblRightRailRange.Text = ResourceStrings.Get( 53932 );
        this.mThemeController.SetTheme( this.mLblRightRailRange, "(ja-JP, International)" );
        // 
        // mGrdRightRailPoint
        // 
        this.mGrdRightRailPoint.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
        this.mGrdRightRailPoint.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
        this.mGrdRightRailPoint.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
        this.mGrdRightRailPoint.Anchor = ( ( AnchorStyles ) ( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
                    | AnchorStyles.Left ) ) );
        this.mGrdRightRailPoint.AutoClipboard = true;
        this.mGrdRightRailPoint.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
        this.mGrdRightRailPoint.ClipboardCopyMode = C1.Win.C1FlexGrid.ClipboardCopyModeEnum.DataAndRowHeaders;
        this.mGrdRightRailPoint.ColumnInfo = "9,0,0,0,0,90,Columns:";
        this.mGrdRightRailPoint.ExtendLastCol = true;
        this.mGrdRightRailPoint.Font = new Font( ResourceStrings.Get( 49065 ), 9F );
        this.mGrdRightRailPoint.Location = new System.Drawing.Point( 438, 18 );
        this.mGrdRightRailPoint.Name = ResourceStrings.Get( 53923 );
        this.mGrdRightRailPoint.Rows.Count = 1;
        this.mGrdRightRailPoint.Rows.DefaultSize = 22;
        this.mGrdRightRailPoint.ScrollBars = ScrollBars.Vertical;
        this.mGrdRightRailPoint.ScrollOptions = C1.Win.C1FlexGrid.ScrollFlags.DelayedScroll;
        this.mGrdRightRailPoint.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.CellRange;
        this.mGrdRightRailPoint.Size = new System.Drawing.Size( 326, 341 );
        this.mGrdRightRailPoint.StyleInfo = resources.GetString( ResourceStrings.Get( 53949 ) );
        this.mGrdRightRailPoint.TabIndex = 5;
        this.mThemeController.SetTheme( this.mGrdRightRailPoint, "(ja-JP, International)" );
        this.mGrdRightRailPoint.Tree.Column = 0;
        this.mGrdRightRailPoint.Tree.Indent = 9;
        this.mGrdRightRailPoint.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler( this.OnGrdRightRailPointCellChecked );
        // 
        // mFlexRowLine1
        // 
        this.mFlexRowLine1.Controls.Add( this.mLblReferenceFrame );
        this.mFlexRowLine1.Controls.Add( this.mNumReferenceRady );
        this.mFlexRowLine1.Controls.Add( this.mLblCoordinateFileName );
        this.mFlexRowLine1.Controls.Add( this.mNumTieIntervalThreshold );
        this.mFlexRowLine1.Controls.Add( this.mBtnReferenceFile );
        this.mFlexRowLine1.Controls.Add( this.mBtnSearchResult );
        this.mFlexRowLine1.Location = new System.Drawing.Point( 8, 12 );
        this.mFlexRowLine1.Name = "mFlexRowLine1";
        this.mFlexRowLine1.Size = new System.Drawing.Size( 767, 21 );
        this.mFlexRowLine1.TabIndex = 0;
        this.mThemeController.SetTheme( this.mFlexRowLine1, "(ja-JP, International)" );
        // 
        // mLblReferenceFrame
        // 
        this.mLblReferenceFrame.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left ) ) );
        this.mLblReferenceFrame.AutoSize = true;
        this.mLblReferenceFrame.ImeMode = ImeMode.NoControl;
        this.mLblReferenceFrame.Location = new System.Drawing.Point( 4, 3 );
        this.mLblReferenceFrame.Margin = new Padding( 4, 0, 0, 0 );
        this.mLblReferenceFrame.Name = "mLblReferenceFrame";
        this.mLblReferenceFrame.Size = new System.Drawing.Size( 36, 15 );
        this.mLblReferenceFrame.TabIndex = 0;
        this.mLblReferenceFrame.Text = "カント";
        this.mThemeController.SetTheme( this.mLblReferenceFrame, "(ja-JP, International)" );
        // 
        // mNumReferenceRady
        // 
        this.mNumReferenceRady.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left ) ) );
        this.mNumReferenceRady.AutoSize = true;
        this.mNumReferenceRady.DecimalPlaces = 2;
        this.mNumReferenceRady.Increment = 1d;
        this.mNumReferenceRady.LabelWidth = 48;
        this.mNumReferenceRady.Location = new System.Drawing.Point( 44, 0 );
        this.mNumReferenceRady.Margin = new Padding( 4, 0, 0, 0 );
        this.mNumReferenceRady.Maximum = 9.99;
        this.mNumReferenceRady.Minimum = 0.01;
        this.mNumReferenceRady.Name = ResourceStrings.Get( 53913 );
        this.mNumReferenceRady.Size = new System.Drawing.Size( 69, 21 );
        this.mNumReferenceRady.TabIndex = 1;
        this.mThemeController.SetTheme( this.mNumReferenceRady, "(ja-JP, International)" );
        this.mNumReferenceRady.Unit = ResourceStrings.Get( 33126 );
        this.mNumReferenceRady.VisibleButtons = DropDownControlButtonFlags.None;
        // 
        // mLblCoordinateFileName
        // 
        this.mLblCoordinateFileName.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left ) ) );
        this.mLblCoordinateFileName.AutoSize = true;
        this.mLblCoordinateFileName.ImeMode = ImeMode.NoControl;
        this.mLblCoordinateFileName.Location = new System.Drawing.Point( 117, 3 );
        this.mLblCoordinateFileName.Margin = new Padding( 4, 0, 0, 0 );
        this.mLblCoordinateFileName.Name = "mLblCoordinateFileName";
        this.mLblCoordinateFileName.Size = new System.Drawing.Size( 84, 15 );
        this.mLblCoordinateFileName.TabIndex = 2;
        this.mLblCoordinateFileName.Text = "十字画像取得範囲：+／－";
        this.mThemeController.SetTheme( this.mLblCoordinateFileName, "(ja-JP, International)" );
        // 
        // mNumTieIntervalThreshold
        // 
        this.mNumTieIntervalThreshold.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left ) ) );
        this.mNumTieIntervalThreshold.BorderStyle = BorderStyle.FixedSingle;
        this.mNumTieIntervalThreshold.Calculator.BackColor = System.Drawing.Color.FromArgb( 227, 239, 255 );
        this.mNumTieIntervalThreshold.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
        this.mNumTieIntervalThreshold.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
        this.mNumTieIntervalThreshold.DataType = typeof( int );
        this.mNumTieIntervalThreshold.DisplayFormat.FormatType = FormatTypeEnum.GeneralNumber;
        this.mNumTieIntervalThreshold.DisplayFormat.Inherit = FormatInfoInheritFlags.NullText
                    | FormatInfoInheritFlags.EmptyAsNull
                    | FormatInfoInheritFlags.TrimStart
                    | FormatInfoInheritFlags.TrimEnd;
        this.mNumTieIntervalThreshold.EditFormat.FormatType = FormatTypeEnum.GeneralNumber;
        this.mNumTieIntervalThreshold.EditFormat.Inherit = FormatInfoInheritFlags.NullText
                    | FormatInfoInheritFlags.EmptyAsNull
                    | FormatInfoInheritFlags.TrimStart
                    | FormatInfoInheritFlags.TrimEnd;
        this.mNumTieIntervalThreshold.ErrorInfo.ErrorAction = ErrorActionEnum.ResetValue;
        this.mNumTieIntervalThreshold.ErrorInfo.ShowErrorMessage = false;
        this.mNumTieIntervalThreshold.ImagePadding = new System.Windows.Forms.Padding( 0 );
        this.mNumTieIntervalThreshold.Location = new System.Drawing.Point( 205, 0 );
        this.mNumTieIntervalThreshold.Margin = new Padding( 4, 0, 0, 0 );
        this.mNumTieIntervalThreshold.Maximum = 300;
        this.mNumTieIntervalThreshold.Minimum = 1;
        this.mNumTieIntervalThreshold.Name = "mNumTieIntervalThreshold";
        this.mNumTieIntervalThreshold.PostValidation.Validation = PostValidationTypeEnum.ValuesAndIntervals;
        this.mNumTieIntervalThreshold.Size = new System.Drawing.Size( 60, 21 );
        this.mNumTieIntervalThreshold.TabIndex = 3;
        this.mNumTieIntervalThreshold.Tag = null;
        this.mNumTieIntervalThreshold.TextAlign = HorizontalAlignment.Right;
        this.mThemeController.SetTheme( this.mNumTieIntervalThreshold, "(ja-JP, International)" );
        this.mNumTieIntervalThreshold.Value = 0;
        this.mNumTieIntervalThreshold.VisibleButtons = DropDownControlButtonFlags.UpDown;
        this.mNumTieIntervalThreshold.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
        this.mNumTieIntervalThreshold.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
        // 
        // mBtnReferenceFile
        // 
        this.mBtnReferenceFile.ImeMode = ImeMode.NoControl;
        this.mBtnReferenceFile.Location = new System.Drawing.Point( 269, 0 );
        this.mBtnReferenceFile.Margin = new Padding( 4, 0, 0, 0 );
        this.mBtnReferenceFile.Name = "mBtnReferenceFile";
        this.mBtnReferenceFile.Size = new System.Drawing.Size( 72, 20 );
        this.mBtnReferenceFile.TabIndex = 4;
        this.mBtnReferenceFile.Text = "基準ファイル";
        this.mThemeController.SetTheme( this.mBtnReferenceFile, "(ja-JP, International)" );
        this.mBtnReferenceFile.UseVisualStyleBackColor = true;
        this.mBtnReferenceFile.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
        this.mBtnReferenceFile.Click += new System.EventHandler( this.OnBtnReferenceFileClick );
        // 
        // mPanelMain
        // 
        this.mPanelMain.Controls.Add( this.mBtnReport );
        this.mPanelMain.Controls.Add( this.mBtnExportRanges );
        this.mPanelMain.Controls.Add( this.mLblRightRailPoint );
        this.mPanelMain.Controls.Add( this.mGrdRightRailPoint );
        this.mPanelMain.Controls.Add( this.mBtnOutput );
        this.mPanelMain.Controls.Add( this.mLblRightRailRange );
        this.mPanelMain.Controls.Add( this.mLblSegmentIndex );
        this.mPanelMain.Controls.Add( this.mGridSegIndex );
        this.mPanelMain.Controls.Add( this.mPanel1 );
        this.mPanelMain.Controls.Add( this.mGrdLeftRailPoint );
        this.mPanelMain.Controls.Add( this.mPanel2 );
        this.mPanelMain.Controls.Add( this.mLblLeftRailPoint );
        this.mPanelMain.Controls.Add( this.mPanel3 );
        this.mPanelMain.Controls.Add( this.mPanel5 );
        this.mPanelMain.Controls.Add( this.mBtnOutputCsv );
        this.mPanelMain.Controls.Add( this.mPanel4 );
        this.mPanelMain.Enabled = false;
        this.mPanelMain.Location = new System.Drawing.Point( 8, 41 );
        this.mPanelMain.Name = "mPanelMain";
        this.mPanelMain.Size = new System.Drawing.Size( 766, 451 );
        this.mPanelMain.TabIndex = 1;
        this.mThemeController.SetTheme( this.mPanelMain, "(ja-JP, International)" );
        // 
        // mBtnReport
        // 
        this.mBtnReport.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Bottom | AnchorStyles.Left ) ) );
        this.mBtnReport.ImeMode = ImeMode.NoControl;
        this.mBtnReport.Location = new System.Drawing.Point( 561, 431 );
        this.mBtnReport.Name = ResourceStrings.Get( 53834 );
        this.mBtnReport.Size = new System.Drawing.Size( 80, 20 );
        this.mBtnReport.TabIndex = 14;
        this.mBtnReport.Text = ResourceStrings.Get( 53849 );
        this.mThemeController.SetTheme( this.mBtnReport, "(ja-JP, International)" );
        this.mBtnReport.UseVisualStyleBackColor = true;
        this.mBtnReport.Click += new System.EventHandler( this.OnBtnReportClick );
        // 
        // mBtnExportRanges
        // 
        this.mBtnExportRanges.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Bottom | AnchorStyles.Left ) ) );
        this.mBtnExportRanges.ImeMode = ImeMode.NoControl;
        this.mBtnExportRanges.Location = new System.Drawing.Point( 0, 388 );
        this.mBtnExportRanges.Name = ResourceStrings.Get( 53801 );
        this.mBtnExportRanges.Size = new System.Drawing.Size( 96, 20 );
        this.mBtnExportRanges.TabIndex = 9;
        this.mBtnExportRanges.Text = ResourceStrings.Get( 53809 );
        this.mThemeController.SetTheme( this.mBtnExportRanges, "(ja-JP, International)" );
        this.mBtnExportRanges.UseVisualStyleBackColor = true;
        this.mBtnExportRanges.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
        this.mBtnExportRanges.Click += new System.EventHandler( this.OnBtnExportRangesClick );
        // 
        // mBtnSearchResult
        // 
        this.mBtnSearchResult.ImeMode = ImeMode.NoControl;
        this.mBtnSearchResult.Location = new System.Drawing.Point( 345, 0 );
        this.mBtnSearchResult.Margin = new Padding( 4, 0, 0, 0 );
        this.mBtnSearchResult.Name = "mBtnSearchResult";
        this.mBtnSearchResult.Size = new System.Drawing.Size( 120, 20 );
        this.mBtnSearchResult.TabIndex = 5;
        this.mBtnSearchResult.Text = "自動判定を行う";
        this.mThemeController.SetTheme( this.mBtnSearchResult, "(ja-JP, International)" );
        this.mBtnSearchResult.UseVisualStyleBackColor = true;
        this.mBtnSearchResult.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
        this.mBtnSearchResult.Click += new System.EventHandler( this.OnBtnSearchResultClick );
        // 
        // ValueGridForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size( 784, 504 );
        this.Controls.Add( this.mPanelMain );
        this.Controls.Add( this.mFlexRowLine1 );
        this.Font = new Font( "メイリオ", 9F );
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.KeyPreview = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "VirtualRailEditForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "継ぎ目・不良モジュール設定";
        this.mThemeController.SetTheme( this, "(ja-JP, International)" );
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mThemeController ) ).EndInit();
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mBtnOutput ) ).EndInit();
        this.mPanel1.ResumeLayout( false );
        this.mPanel1.PerformLayout();
        this.mPanel2.ResumeLayout( false );
        this.mPanel2.PerformLayout();
        this.mPanel3.ResumeLayout( false );
        this.mPanel3.PerformLayout();
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mBtnOutputCsv ) ).EndInit();
        this.mPanel4.ResumeLayout( false );
        this.mPanel4.PerformLayout();
        this.mPanel5.ResumeLayout( false );
        this.mPanel5.PerformLayout();
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mGrdLeftRailPoint ) ).EndInit();
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mGridSegIndex ) ).EndInit();
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mGrdRightRailPoint ) ).EndInit();
        this.mFlexRowLine1.ResumeLayout( false );
        this.mFlexRowLine1.PerformLayout();
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mNumTieIntervalThreshold ) ).EndInit();
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mBtnReferenceFile ) ).EndInit();
        this.mPanelMain.ResumeLayout( false );
        this.mPanelMain.PerformLayout();
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mBtnReport ) ).EndInit();
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mBtnExportRanges ) ).EndInit();
        ( ( System.ComponentModel.ISupportInitialize ) ( this.mBtnSearchResult ) ).EndInit();
        this.ResumeLayout( false );
    }
}
