using System;
using System.Diagnostics;
using System.Xml;

/// <summary>
/// Represents an XML qualified name.
/// </summary>
[DebuggerDisplay("{Prefix,nq}:{Name,nq}")]
internal class QualifiedName : IEquatable<QualifiedName>
{
    private string localNameText;
    private string prefixText;
    private string valueText;

    /// <summary>
    /// Initializes a new instance of the <see cref="QualifiedName"/> class based off
    /// the current element node of an <see cref="XmlReader"/>.
    /// </summary>
    /// <param name="reader">An XML reader that is positioned on the current element node.</param>
    internal QualifiedName(XmlReader reader)
    {
        this.Prefix = reader.Prefix;
        this.SetName(reader.LocalName);
        this.Value = reader.Value;
    }

    internal QualifiedName(string prefix, string name)
    {
        if (prefix == null)
        {
            // Null prefixes become empty so Prefix is never null from this constructor.
            prefix = "";
        }
        Prefix = prefix;
        SetName(name);
        Value = string.Empty;
    }

    /// <summary>
    /// Gets the unqualified part of the <see cref="QualifiedName"/>.
    /// </summary>
    internal string LocalName
    {
        get {
            return localNameText;
        }
        private set {
            localNameText = value;
        }
    }

    /// <summary>
    /// Gets the prefix part of the <see cref="QualifiedName"/>.
    /// </summary>
    internal string Prefix
    {
        get {
            return prefixText;
        }
        private set {
            prefixText = value;
        }
    }

    /// <summary>
    /// Gets or sets the value associated with the <see cref="QualifiedName"/>.
    /// </summary>
    internal string Value
    {
        get {
            return valueText;
        }
        set {
            valueText = value;
        }
    }

    public bool Equals(QualifiedName other)
    {
        // Equality and the hash use only the local name, so names that differ just in prefix count
        // as equal keys.
        return other != null && string.Equals(LocalName, other.LocalName, StringComparison.Ordinal);
    }

    public override bool Equals(object obj)
    {
        return this.Equals(obj as QualifiedName);
    }

    public override int GetHashCode()
    {
        return LocalName.GetHashCode();
    }

    private void SetName(string name)
    {
        var name2 = name ?? string.Empty;
        var num = name2.IndexOf(':');
        // With no colon the prefix set by the constructor stays; otherwise the text before the
        // first colon replaces it, e.g. "a:b:c" gives prefix "a" and local name "b:c".
        if (num < 0)
        {
            LocalName = name2;
            return;
        }

        LocalName = name2.Substring(num + 1);
        Prefix = name2.Substring(0, num);
    }
}
