using System.Collections.Generic;

/// <summary>
/// What the report and the check-point tools read from the open project: their folder (the data
/// folder) and, under the names the report gives them, the survey's segments and sensor model.
/// </summary>
partial class ProjectSession
{
    internal string ReportSettingsPath => FolderPath;

    internal string WorkDirectory => FolderPath;

    internal SurveyInfo ImuInfo => new SurveyInfo(this);

    internal SurveyInfo LiDARInfo => ImuInfo;

    internal sealed class SurveyInfo
    {
        private readonly ProjectSession session;

        internal SurveyInfo(ProjectSession session)
        {
            this.session = session;
        }

        /// <summary>
        /// The time segments of the survey; none before any is made.
        /// </summary>
        internal IList<SegmentRange> Segments => session.Segments?.Items ?? new List<SegmentRange>();

        /// <summary>
        /// The project records no IMU model, so the cell stays empty.
        /// </summary>
        internal string Accelerometer => string.Empty;

        /// <summary>
        /// The scanner model the import recorded.
        /// </summary>
        internal string VLPModel => session.ProjectData?.ModelName ?? string.Empty;
    }
}
