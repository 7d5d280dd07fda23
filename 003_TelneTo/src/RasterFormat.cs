/*==============================================================================*/
internal static class RasterFormat
{
	/// <summary>
	/// The signature text ends in a NUL character, as CadFormat's signatures do.
	/// </summary>
	private const string sMsfRasterHeader = "MSF Raster File\0";
	private const int nMsfRasterHeaderSize = 0;
}
