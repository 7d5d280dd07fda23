/*
 * Status of one scan data set: time span, format code and cycle and point counts, with StartTime
 * defaulting to long.MinValue.
 */
namespace ZalriZo.Data
{
    public class ScnDataStatus
    {
        public long StartTime { get; set; } = long.MinValue;

        public long EndTime { get; set; }

        public int DataFormat { get; set; }

        public int CycleCount { get; set; }

        public int EnabledCycleCount { get; set; }

        public long PointCount { get; set; }
    }
}
