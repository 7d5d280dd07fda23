using System.IO;

partial class ThemedGridControl
{
    /// <summary>
    /// Fills the value column with the open project's information when a project is opened or its
    /// header changes, and empties it when the project closes.
    /// </summary>
    private void OnItemSelectorEvent(object sender, ValueChangedEventArgs e)
    {
        switch (e.Source)
        {
            case AppEvent.DocOpened:
            case AppEvent.ProjectOpened:
            case AppEvent.ProjectUpdated:
                ShowProject(AppState2.Locale);
                break;
            case AppEvent.DocClosed:
            case AppEvent.ProjectClosed:
                for (int row = 0; row < c1FlexGrid.Rows.Count; row++)
                {
                    c1FlexGrid[row, 1] = null;
                }
                break;
        }
    }

    /// <summary>
    /// Header lines first (title, version, author, notes), then the data properties: model, INS
    /// file, ini file, EPSG code, time zone, number of scan files, point count and data folder.
    /// </summary>
    private void ShowProject(ProjectSession project)
    {
        ProjectHeader header = project.Header;
        ZalriZo.Data.DataProperties data = project.Dataset;
        c1FlexGrid[0, 1] = header?.Title;
        c1FlexGrid[1, 1] = header?.Version;
        c1FlexGrid[2, 1] = header?.Author;
        c1FlexGrid[3, 1] = header?.Notes;
        c1FlexGrid[4, 1] = data?.ModelName;
        c1FlexGrid[5, 1] = data?.InsFilePath == null ? null : Path.GetFileName(data.InsFilePath);
        c1FlexGrid[6, 1] = data?.IniFilePath == null ? null : Path.GetFileName(data.IniFilePath);
        c1FlexGrid[7, 1] = data == null ? null : TextFormatter.FormatInteger(data.Epsg);
        c1FlexGrid[8, 1] = data?.TimeZoneId;
        c1FlexGrid[9, 1] = data == null ? null : TextFormatter.FormatCount(data.ScnFilePaths?.Length ?? 0);
        c1FlexGrid[10, 1] = data == null ? null : data.PointCount.ToString("N0");
        c1FlexGrid[11, 1] = project.DataFolder;
    }
}
