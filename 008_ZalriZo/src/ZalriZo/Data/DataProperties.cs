/*
 * Holds settings and metadata for an imported data set and stores them as XML in
 * DataProperties.dat inside a given folder. XmlSerializer handles the public read-write
 * properties. Load returns a new default instance when the file is absent. In that case TimeZoneId
 * is the UTC id and the model and report fields are empty strings, while the arrays stay null.
 */
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace ZalriZo.Data
{
    public class DataProperties
    {
        public string InsFilePath { get; set; }

        public string InsPpFilePath { get; set; }

        public string IniFilePath { get; set; }

        public string[] InsPpStatistics { get; set; }

        public int Epsg { get; set; }

        public string TimeZoneId { get; set; } = System.TimeZoneInfo.Utc.Id;

        public long TimeOffset { get; set; }

        public double OffsetZ { get; set; }

        public double MinDistance { get; set; }

        public double MaxDistance { get; set; }

        public long LogStartTime { get; set; }

        public long LogEndTime { get; set; }

        public double CenterLat { get; set; }

        public double CenterLon { get; set; }

        public long PointCount { get; set; }

        public double ScannerRadiusOffset { get; set; }

        public double ScannerAngleOffset { get; set; }

        public string ModelName { get; set; } = string.Empty;

        public string Report72Offset1 { get; set; } = string.Empty;

        public string Report72Offset2 { get; set; } = string.Empty;

        public string Report72Boresight { get; set; } = string.Empty;

        public string[] ScnFilePaths { get; set; }

        public ScnDataStatus[] ScnStatuses { get; set; }

        /// <summary>
        /// Both values read the first or last ScnStatuses entry. Enumerable.First and Last throw if
        /// the array is null or empty.
        /// </summary>
        internal long SurveyStartTime => ScnStatuses.First().StartTime;

        internal long SurveyEndTime => ScnStatuses.Last().EndTime;

        internal static DataProperties Load(string dataFolder)
        {
            // Load path properties from a file.
            string dataPropertyFilePath = Path.Combine(dataFolder, "DataProperties.dat");
            if (!File.Exists(dataPropertyFilePath))
                return new DataProperties();

            var serializer = new XmlSerializer(typeof(DataProperties));
            // CheckCharacters false lets the reader accept characters outside the XML 1.0 range
            // instead of throwing while reading.
            var settings = new XmlReaderSettings() { CheckCharacters = false };
            using (var streamReader = new StreamReader(dataPropertyFilePath))
            using (XmlReader reader = XmlReader.Create(streamReader, settings))
                return serializer.Deserialize(reader) as DataProperties;
        }

        internal void Save(string dataFolder)
        {
            string dataPropertyFilePath = Path.Combine(dataFolder, "DataProperties.dat");

            var serializer = new XmlSerializer(typeof(DataProperties));

            // The false argument overwrites any existing file rather than appending to it.
            using (var writer = new StreamWriter(dataPropertyFilePath, false))
            {
                serializer.Serialize(writer, this);
            }
        }
    }
}
