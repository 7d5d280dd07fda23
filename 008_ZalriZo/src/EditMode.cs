/// <summary>
/// How far the open project has come; the order matters, callers compare with &lt; and &gt;=.
/// Each stage also goes by the names the screens use for what it allows: a project with the
/// trajectory loaded (Partial) can be processed, edited and needs its export conversion; with the
/// converted scan (Complete) it is registered.
/// </summary>
internal enum EditMode
{
    None = 0,
    Incomplete = 1,
    Browse = Incomplete,
    Partial = 2,
    Processed = Partial,
    Editing = Partial,
    Edit = Partial,
    Export = Partial,
    Complete = 3,
    Registered = Complete,
}
