using System;
using System.ComponentModel;
using System.Reflection;

/// <summary>
/// Reads a caption kept in a static string field of a captions class (ViewSettingsCaptions).
/// </summary>
internal static class CaptionLookup
{
    internal static string Read(Type captions, string name)
    {
        FieldInfo field = captions.GetField(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        return field == null ? name : (string)field.GetValue(null);
    }
}

/// <summary>
/// A property-grid category shown with its caption. The grid sorts categories by name, so the
/// caption is preceded by as many tab characters as the order number: a larger number sorts
/// earlier and the tabs do not show.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
internal sealed class LocalizedCategoryAttribute : CategoryAttribute
{
    private readonly Type captions;
    private readonly int order;

    internal LocalizedCategoryAttribute(string captionName, Type captions, int order)
        : base(captionName)
    {
        this.captions = captions;
        this.order = order;
    }

    protected override string GetLocalizedString(string value)
    {
        return new string('\t', order) + CaptionLookup.Read(captions, value);
    }
}

/// <summary>
/// The property's display name, taken from the captions class.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
internal sealed class DialogStateAttribute : DisplayNameAttribute
{
    internal DialogStateAttribute(string captionName, Type captions)
        : base(CaptionLookup.Read(captions, captionName))
    {
    }
}

/// <summary>
/// The property's help text, taken from the captions class (settings saved with each data set).
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
internal sealed class SaveForEachDataAttribute : DescriptionAttribute
{
    internal SaveForEachDataAttribute(string captionName, Type captions)
        : base(CaptionLookup.Read(captions, captionName))
    {
    }
}

/// <summary>
/// Marks a scan-file flag with the scanner channel it switches.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
internal sealed class ScannerChannelAttribute : Attribute
{
    internal ScannerChannelAttribute(string channel)
    {
    }
}

/// <summary>
/// Marks an integer property with the range its setter keeps it in.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
internal sealed class IntRangeAttribute : Attribute
{
    internal IntRangeAttribute(int min, int max)
    {
    }
}

/// <summary>
/// Names the two captions (for example Show and Hide) a boolean property stands for.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
internal sealed class ToggleLabelsAttribute : Attribute
{
    internal ToggleLabelsAttribute(string onName, string offName, Type captions)
    {
    }
}
