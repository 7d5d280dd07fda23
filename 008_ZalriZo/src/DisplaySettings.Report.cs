using TelneTo.Document;

/// <summary>
/// The folder the report was last written to, kept for the user across projects.
/// </summary>
internal partial class DisplaySettings
{
  private string defaultReportFolderPath = string.Empty;

  [Setting("DefaultReportFolderPath", MSettingSaveLevels.SaveGlobally)]
  public string DefaultReportFolderPath
  {
    get => this.defaultReportFolderPath;
    set => this.defaultReportFolderPath = value;
  }
}
