/*
 * Stores the default scale in a file and reads it back, turning I/O and access errors into a false
 * result instead of an exception.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// File access of <see cref="FileDialogManager"/>: the file is a <see cref="TextDocument"/> titled
/// with the default name whose content holds the zoom.
/// </summary>
public partial class FileDialogManager
{
    private bool WriteFile(string fileName)
    {
        var document = new TextDocument(this.DefaultName, Application.ProductVersion)
        {
            FilePath = fileName,
            Content = this.DefaultScale.ToString(CultureInfo.InvariantCulture),
        };
        try
        {
            document.Save();
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
        {
            return false;
        }

        return true;
    }

    private bool ReadFile(string fileName, out float scale)
    {
        // This default survives only when loading throws; a failed parse below overwrites it.
        scale = this.DefaultScale;
        TextDocument document;
        try
        {
            document = TextDocument.Load(fileName);
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
        {
            return false;
        }

        // Null or non-numeric content makes TryParse return false and set scale to 0, not
        // DefaultScale.
        return float.TryParse(document.Content?.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out scale);
    }
}
