/// <summary>Owner of an export schema; the schema only keeps a reference to it.</summary>
public class ColumnSource
{
}

/// <summary>Record layout a native pointer cache is built for; the cache only keeps a reference.</summary>
public class Layout
{
}
