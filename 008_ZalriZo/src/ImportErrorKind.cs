/// <summary>
/// How an import ended; FileImportDialog shows a message for each.
/// </summary>
internal enum ImportErrorKind
{
    Success,
    NoChange,
    TdMapCreateException,
    InvalidIndex,
    InconsistencyData,
    SourceFileUpdateException,
}
