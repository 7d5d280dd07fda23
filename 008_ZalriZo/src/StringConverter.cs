/*
 * Converts strings into primitive, string, char, Uri and enum values. The static constructor fills
 * a type-to-parser table once, and TryParseValue looks up the requested type there. Types not in
 * the table fall back to enum handling. For enums, only static fields marked with a
 * PropertyAttribute can be matched, looked up by that attribute's name. These enum maps are built
 * on first use and cached under a lock. Parsers return null for text they cannot read instead of
 * throwing, so a true return only means the type is supported. Callers still have to check the
 * result for null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

/// <summary>
/// Contains methods for parsing primitive and enumeration values from string representations.
/// </summary>
internal static class StringConverter
{
    /// <summary>
    /// Converts the given string to a primitive or enumeration value of the specified type.
    /// </summary>
    /// <param name="type">The type of the value to be parsed.</param>
    /// <param name="value">The string reprentation of the value.</param>
    /// <param name="result">An out parameter the conversion result will be written to.</param>
    /// <returns><see langword="true"/>, if the parsing was successful, otherwise <see langword="false"/>.</returns>
    internal static bool TryParseValue(Type type, string value, out object result)
    {
        // The parsers table is written only in the static constructor, so this lookup runs without
        // a lock.
        if (!StringConverter.parsers.TryGetValue(type, out var func)) {
            if (type.GetTypeInfo().IsEnum)
            {
                // Enum types report success even when no attribute name matches; in that case the
                // result is null.
                result = StringConverter.ParseEnum(type, value);
                return true;
            }
            result = null;
            return false;
        }

        // A registered parser can still hand back null, for example "abc" for int, while this
        // method returns true.
        result = func(value);
        return true;
    }

    private static readonly Dictionary<Type, Func<string, object>> parsers =
        new Dictionary<Type, Func<string, object>>();

    private static readonly Dictionary<Type, Dictionary<string, object>> enumValues =
        new Dictionary<Type, Dictionary<string, object>>();

    static StringConverter()
    {
        // The input is trimmed and then compared ordinally, so case matters. Two resource strings
        // map to true and two others map to false. Any other text, or null, yields null.
        StringConverter.parsers.Add(typeof(bool), v => {
            var value = v;
            if (value != null)
            {
                value = value.Trim();
                if (value.Equals(ResourceStrings.fzy(50284), StringComparison.Ordinal) ||
                    value.Equals(ResourceStrings.fzy(50281), StringComparison.Ordinal))
                {
                    return true;
                }

                if (value.Equals(ResourceStrings.fzy(50279), StringComparison.Ordinal) ||
                    value.Equals(ResourceStrings.fzy(39917), StringComparison.Ordinal))
                {
                    return false;
                }
            }

            return null;
        });
        // Strings pass through untouched, including null and surrounding whitespace.
        StringConverter.parsers.Add(typeof(string), v => v);
        // Every numeric parser uses NumberStyles.Any with the invariant culture. So "1,234" gives
        // the int 1234, while an out-of-range value such as "300" for byte yields null.
        StringConverter.AddNumberParser<byte>(byte.TryParse);
        StringConverter.AddNumberParser<decimal>(decimal.TryParse);
        StringConverter.AddNumberParser<double>(double.TryParse);
        StringConverter.AddNumberParser<float>(float.TryParse);
        StringConverter.AddNumberParser<int>(int.TryParse);
        StringConverter.AddNumberParser<long>(long.TryParse);
        StringConverter.AddNumberParser<sbyte>(sbyte.TryParse);
        StringConverter.AddNumberParser<short>(short.TryParse);
        StringConverter.AddNumberParser<uint>(uint.TryParse);
        StringConverter.AddNumberParser<ulong>(ulong.TryParse);
        StringConverter.AddNumberParser<ushort>(ushort.TryParse);
        // char.TryParse needs exactly one character, so "ab" or an empty string yields null.
        StringConverter.parsers.Add(typeof(char), v => {
            if (!char.TryParse(v, out var result))
            {
                return null;
            }

            return result;
        });
        // RelativeOrAbsolute accepts relative paths such as "a/b". On failure TryCreate leaves
        // result null, and that null is returned.
        StringConverter.parsers.Add(typeof(Uri), v => {
            Uri.TryCreate(v, UriKind.RelativeOrAbsolute, out var result);
            return result;
        });
    }

    /// <summary>
    /// This signature matches the four-argument TryParse overloads, so the method groups above bind
    /// to it directly.
    /// </summary>
    private delegate bool TryParseDelegate<T0>(
    string p0, NumberStyles p1, IFormatProvider p2, out T0 p3
    );

    private static void AddNumberParser<T0>(StringConverter.TryParseDelegate<T0> e)
    {
        // The closure captures the supplied TryParse, and a successful result is boxed as object.
        parsers.Add(typeof(T0), v => {
            if (e(v, NumberStyles.Any, CultureInfo.InvariantCulture, out var result))
            {
                return result;
            }

            return null;
        });
    }

    private static Dictionary<string, object> GetEnumValues(TypeInfo type)
    {
        var dictionary = new Dictionary<string, object>(StringComparer.Ordinal);
        // The values of an enum are stored in its static fields. Fields without a
        // PropertyAttribute are skipped and cannot be parsed.
        foreach (var fi in type.DeclaredFields.Where(fi => fi.IsStatic))
        {
            var attribute = PropertyCache.GetAttribute(fi);
            if (attribute == null) {
                continue;
            }

            // Two fields with the same attribute name make Dictionary.Add throw. Because the
            // comparer is ordinal, lookups are case-sensitive.
            dictionary.Add(attribute.guy, fi.GetValue(null));
        }

        return dictionary;
    }

    private static object ParseEnum(Type type, string value)
    {
        // Building the map and reading it both happen under the lock, so each enum type's map is
        // built once and reused afterwards.
        lock (enumValues)
        {
            if (!StringConverter.enumValues.TryGetValue(type, out var values))
            {
                values = StringConverter.GetEnumValues(type.GetTypeInfo());
                StringConverter.enumValues.Add(type, values);
            }

            // Surrounding whitespace is removed before the lookup. An unknown name leaves result
            // null.
            values.TryGetValue(value.Trim(), out var result);
            return result;
        }
    }
}
