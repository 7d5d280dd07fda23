/// <summary>
/// The controls of the export dialog that its code reads and its designer half declares: the
/// filter check buttons with their number boxes, the naming and folder options and the list
/// options.
/// </summary>
internal partial class ExportDialog
{
	private CheckButton m_rbScnFile;
	private NumberBox m_cbEncExtension;
	private CheckButton m_rbDbFile;
	private NumberBox m_cbDefaExtension;
	private NumberBox m_cbTimeFormat;
	private CheckButton m_cbAutoRefreshz;
	private NumberBox m_cbAreaType;
	private NumberBox m_cbTimeFormatz;
	private CheckButton m_rbUseCache;
	private NumberBox m_txtDefaFileName;
	private OptionButton m_rbUseSequentialNumber;
	private OptionButton m_rbUseTimeRange;
	private OptionButton m_rbUseNumbering;
	private OptionButton m_rbUseIns;
	private OptionButton m_rbUseZip;
	private CheckButton m_rbCreateList;
	private CheckButton m_rbNotCreateList;
}
