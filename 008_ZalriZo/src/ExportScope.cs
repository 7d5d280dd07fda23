/// <summary>
/// How exported points are split into files: one per SCN file, one for the whole log, or one per
/// selected time range.
/// </summary>
internal enum ExportScope
{
    PerScnFile,
    WholeLog,
    PerTimeRange,
}
