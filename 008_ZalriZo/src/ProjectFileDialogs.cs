/*
 * Saves and opens projects, each made of a text file plus a sibling directory named after the file
 * with ".tdotproj" appended. Saving recreates that directory, writes a header into the file and
 * displays the project using the default subsample factor. Opening asks for a path only when none
 * is given, checks the first line and the directory, then displays the project using the factor
 * parsed from the file. Each failure shows a message and returns false.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ZalriZo.Properties;
using MathHelper = TextFormatter;
#pragma warning disable 1591

internal static class ProjectFileDialogs
{
    /// <summary>
    /// Used as the subsample factor for newly saved projects and as the largest factor accepted
    /// when opening a file.
    /// </summary>
    private const float DefaultSubsampleFactor = 2f;
    private const string GarlarelProcessingProject = "GARLAREL-Processing Project File";

    /// <summary>
    /// Returns false on cancel, leaving outputPath empty.
    /// </summary>
    internal static bool ShowSaveProjectDialog(IWin32Window owner, out string outputPath)
    {
        outputPath = string.Empty;
        using (var dlg = new SaveFileDialog())
        {
            dlg.DefaultExt = @"*.tdotproj";
            dlg.Filter = Resources.FileOpenFilter;
            dlg.RestoreDirectory = true;
            if (dlg.ShowDialog(owner) != DialogResult.OK)
            {
                return false;
            }

            outputPath = dlg.FileName;
        }

        return true;
    }

    internal static bool SaveProject(string fName)
    {
        bool created = CreateProjectFile(fName);
        if (!created)
        {
            return false;
        }

        // Only reached once both the directory and the file have been written.
        AppState2.Locale.DisplayProject(fName, DefaultSubsampleFactor);

        return true;
    }

    internal static bool OpenProject(IWin32Window owner, string fName)
    {
        if (string.IsNullOrEmpty(fName))
        {
            using (var oDlg = new OpenFileDialog())
            {
                oDlg.Filter = Resources.FileOpenFilter;
                oDlg.RestoreDirectory = true;
                if (oDlg.ShowDialog(owner) != DialogResult.OK)
                {
                    return false;
                }

                fName = oDlg.FileName;
            }
        }

        float subsampleFactor;
        if (!FileHasRecognizableContent(fName, out subsampleFactor))
        {
            return false;
        }

        AppState2.Locale.DisplayProject(fName, subsampleFactor);

        return true;
    }

    /// <summary>
    /// The directory is created first; if that fails, the file is never written. Any existing
    /// directory is deleted together with all its contents before being created again.
    /// </summary>
    private static bool CreateProjectFile(string fName)
    {
        string fDir = fName + @".tdotproj";

        try
        {
            if (Directory.Exists(fDir))
            {
                Directory.Delete(fDir, true);
            }

            Directory.CreateDirectory(fDir);
        }
        catch (Exception ex)
        {
            MessageHelper.Show(new[] {Resources.SaveProjectDirMessage, ex.Message});
            return false;
        }

        try
        {
            DateTime timeNow = DateTime.Now;
            ProjectHeader mFileWriter = new ProjectHeader
            {
                Title = @"m_DataFile." + MathHelper.Round(2d, 1),
                Notes = timeNow.ToShortDateString() + @" " + timeNow.ToLongTimeString()
            };

            File.WriteAllText(fName, mFileWriter.ToString());
        }
        catch (Exception ex)
        {
            MessageHelper.Show(new[] { Resources.SaveProjectFileMessage, ex.Message });
            return false;
        }

        return true;
    }

    /// <summary>
    /// The checks run in order: the file exists, its first line is not empty and starts with
    /// m_DataFile, the rest parses as a float, the factor lies in (1, 2], and the directory exists.
    /// For example, "m_DataFile.1.5" yields 1.5 and passes, but "m_DataFile.3" and "m_DataFile.1"
    /// are rejected.
    /// </summary>
    private static bool FileHasRecognizableContent(string fName, out float fileSubsampleFactor)
    {
        fileSubsampleFactor = 0f;
        if (!File.Exists(fName))
        {
            MessageHelper.Show(new[] { Resources.FileLoadMessage });
            return false;
        }

        string readLine;
        using (var reader = new StreamReader(fName))
        {
            readLine = reader.ReadLine();
        }

        if (string.IsNullOrEmpty(readLine))
        {
            MessageHelper.Show(new[] { Resources.FileLoadMessage });
            return false;
        }

        if (!readLine.StartsWith(@"m_DataFile", StringComparison.Ordinal))
        {
            MessageHelper.Show(new[] { Resources.FileLoadMessage });
            return false;
        }

        // One character after the prefix is skipped, whatever it is. float.TryParse uses the
        // current culture's number format.
        if (!float.TryParse(readLine.Substring(@"m_DataFile".Length + 1), out fileSubsampleFactor))
        {
            MessageHelper.Show(new[] { Resources.FileLoadMessage });
            return false;
        }

        if (fileSubsampleFactor > DefaultSubsampleFactor)
        {
            MessageHelper.Show(new[] { Resources.FileLoadLargerSubsampling });
            return false;
        }
        if (fileSubsampleFactor <= 1d)
        {
            MessageHelper.Show(new[] { Resources.FileLoadLargerSubsampling });
            return false;
        }

        if (!Directory.Exists(fName + @".tdotproj"))
        {
            MessageHelper.Show(new[] { Resources.ProjectLoadDirMessage });
            return false;
        }

        return true;
    }
}
