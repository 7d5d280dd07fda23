/// <summary>
/// The calls the segment list and the range slider make on the segment tracker
/// (AppState2.Tracker) that AppState has no member for.
/// </summary>
internal static class TrackerPanelCalls
{
    /// <summary>
    /// The list's first two commands: opens a new segment (true) or the selected one (false) for
    /// editing, as Show does.
    /// </summary>
    internal static void AddSelectShift(this AppState tracker, bool add)
    {
        tracker.Show(add);
    }

    extension(AppState tracker)
    {
        /// <summary>
        /// The whole span of the loaded samples, from the first to the last; null with no data.
        /// </summary>
        internal SegmentRange m_SampleData
        {
            get
            {
                SampleIndex samples = AppState2.Locale.PointData;
                if (samples == null || samples.First == null) return null;
                return new SegmentRange(true, samples.First.Value.Time, samples.Last.Value.Time);
            }
        }
    }
}
