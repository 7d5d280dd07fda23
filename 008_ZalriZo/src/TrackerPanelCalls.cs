/// <summary>
/// The calls the segment list and the range slider make on the segment tracker
/// (AppState2.Tracker) that AppState has no member for.
/// </summary>
internal static class TrackerPanelCalls
{
    /// <summary>
    /// Moves the selection one segment down (true) or up (false) and tells the panels; a move past
    /// either end of the list leaves it where it is, and down from no selection selects the first.
    /// </summary>
    internal static void AddSelectShift(this AppState tracker, bool down)
    {
        int index = tracker.SelectedIndex + (down ? 1 : -1);
        if (index < 0 || index >= AppState2.Locale.Segments.Count) return;

        tracker.SelectedIndex = index;
        AppState2.RaiseNotified(tracker, AppEvent.Focus, null);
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
