using ChunkBounds = ImportNumberBox;
using OptionRadioButton = OptionButton;

/// <summary>
/// The designer fields FileImportDialog's InitializeComponent creates and its code reads: the
/// distance limits with their check box, and the Z offset with its two source choices.
/// </summary>
internal partial class FileImportDialog
{
    private ChunkBounds offsetZ;
    private OptionRadioButton refechaRadioButton;
    private OptionRadioButton tdbtRadioButton;
    private CheckButton originCheckButton;
    private ChunkBounds originX;
    private ChunkBounds originY;
}
