internal partial class MainForm2 {
    private sealed class SpanFilter {
#pragma warning disable IDE1006
        public long Timestamp = default;

#pragma warning restore IDE1006

#pragma warning disable IDE1006
        /// <summary>
        /// An entry contains Timestamp when StartTicks &lt;= Timestamp &lt;= EndTicks, both ends
        /// inclusive: start 5, end 9 and Timestamp 9 gives true.
        /// </summary>
        internal bool Contains(SegmentRange entry) => (entry.StartTicks <= this.Timestamp) && !(entry.EndTicks < this.Timestamp);
#pragma warning restore IDE1006
    }
}
