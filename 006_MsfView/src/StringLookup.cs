/// <summary>
/// The library's hidden string table. The table itself is not part of the source, so each entry
/// reads as a visible marker made from its id.
/// </summary>
internal static class StringLookup
{
    internal static string a(int id)
    {
        return "[#" + id + "]";
    }

    internal static string Get(int id)
    {
        return a(id);
    }
}
