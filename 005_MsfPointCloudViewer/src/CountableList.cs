using System.Collections.Generic;

/// <summary>
/// List of items kept in order; Items gives the list itself.
/// </summary>
internal class CountableList<T>
{
    private readonly List<T> m_items = new List<T>();

    internal ICollection<T> Items
    {
        get { return m_items; }
    }

    /// <summary>Adds an item at the end.</summary>
    internal void Append(T item)
    {
        m_items.Add(item);
    }

    /// <summary>Adds an item at the end.</summary>
    internal void Add(T item)
    {
        m_items.Add(item);
    }

    /// <summary>Removes the first occurrence of an item.</summary>
    internal void Remove(T item)
    {
        m_items.Remove(item);
    }
}
