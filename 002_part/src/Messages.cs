namespace Msf.Geometry;

/// <summary>
/// The geometry code's hidden string table. The table itself is not in the repository: each
/// entry reads as a visible marker made from its id.
/// </summary>
public static class Messages
{
    public static string a(int id) => Get(id);
    public static string Get(int id) => "[#" + id + "]";
}

/// <summary>How a value is rounded to a number of digits.</summary>
public enum FormatStyle
{
    Round,
}
