/*
 * Resolves quoted keys against a dictionary of named values.
 */
using System.Collections.Generic;

internal class TemplateResolver {
    private readonly Dictionary<string, string> _values;
    private readonly string[] _tokens;
    private readonly string _template;
    private readonly object _tag;

    /// <summary>
    /// Text must start with a quote: "a"x gives key a, returning its mapped value or a itself; with
    /// no closing quote the text comes back unchanged.
    /// </summary>
    private object ResolveQuoted(string text) {
        int end = text.IndexOf('"', 1);
        if (end == -1)
            return text;

        string key = text.Substring(1, end - 1);
        if (_values.ContainsKey(key))
            return _values[key];
        return key;
    }
}
