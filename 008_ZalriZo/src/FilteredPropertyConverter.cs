/*
 * Type converter that exposes only the allowed properties of an object. It orders them by the
 * names Type.GetProperties returns, and PropertyDescriptorCollection.Sort places any unlisted
 * entries after these in alphabetical order.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using ZalriZo.Properties;

#region FilteredPropertyConverter
internal class FilteredPropertyConverter : TypeConverter
{
    #region ConvertProperties
    //======================================================
    public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
    {
        Type type = value.GetType();

        PropertyDescriptorCollection paramCollection = new PropertyDescriptorCollection(null);
        foreach (PropertyDescriptor param in TypeDescriptor.GetProperties(value, attributes))
        {
            if (IsCategoryAllowed(param))
            {
                paramCollection.Add(param);
            }
        }
        return paramCollection.Sort(type.GetProperties().Select(e => e.Name).ToArray());

    }
    //======================================================
    public override bool GetPropertiesSupported(ITypeDescriptorContext context)
    {
        return true;
    }
    //======================================================
    static bool IsCategoryAllowed(PropertyDescriptor param)
    {
        string propertyCategory = param.Category;
        // Properties with no category, or with a category lacking the file-path text, always pass.
        if (propertyCategory == null) return true;
        bool isScanPath = propertyCategory.Contains(Resources.TextFilePath);
        if (!isScanPath) return true;
        // Digits in the display name form a one-based index, e.g. a name containing 3 gives 3 - 1
        // = 2, which is hidden when the dataset has two or fewer scan paths.
        bool isOver3DScnSpace = int.Parse(Regex.Replace(param.DisplayName, @"\D", string.Empty), CultureInfo.InvariantCulture) - 1 >= AppState2.Locale.Dataset.ScnFilePaths.Length;
        if (isOver3DScnSpace) return false;

        return true;
    }
    #endregion
}
#endregion
