/// <summary>
/// The library's hidden string table: the strings themselves are not available, so each id gives
/// a visible marker.
/// </summary>
internal static class StringTable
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
