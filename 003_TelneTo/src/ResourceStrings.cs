/// <summary>
/// The program's hidden string table (id to text). The table itself is not in the repository, so
/// every id yields a visible marker made from the id; nothing is decoded.
/// </summary>
public static class ResourceStrings
{
	public static string Get(int id) => "[#" + id + "]";

	public static string GetString(int id) => Get(id);

	public static string a(int id) => Get(id);

	public static string fzy(int id) => Get(id);
}
