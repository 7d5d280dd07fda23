/*
 * Holds the people, device and site details of a report, stored as XML in a file named
 * ZalriZo.report inside a data directory and partly flattened into a tab-separated line. Load
 * reads that file when it exists and otherwise builds settings from a tab-separated string in the
 * layout BuildSummary writes. That line and the string constructor round-trip the 23 fields they
 * share, as long as no value contains a tab. Save writes every public read/write property through
 * XmlSerializer, so the file also holds fields the line leaves out. Unset text fields stay empty
 * strings and CalibScnIndex stays 0.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Text;

namespace ZalriZo.Data
{
    public class ReportSettings
    {
        /// <summary>
        /// Not part of the tab-separated line; it persists only through the XML file.
        /// </summary>
        private int calibScnIndex;
        /// <summary>
        /// Text fields start empty rather than null, so BuildSummary and Save see empty text until
        /// a setter assigns null.
        /// </summary>
        private string areaName = string.Empty;
        private string workOrganization = string.Empty;
        private string planOrganization = string.Empty;
        private string workName = string.Empty;
        private string chiefName = string.Empty;
        private string managerName = string.Empty;
        private string operatorName = string.Empty;
        private string inspector1 = string.Empty;
        private string uavDeviceName = string.Empty;
        private string uavDeviceID = string.Empty;
        private string takeOffTime = string.Empty;
        private string landingTime = string.Empty;
        private string groundSpeed = string.Empty;
        private string altitude = string.Empty;
        private string altitudeAboveSea = string.Empty;
        private string multiplicity = string.Empty;
        private string siteName = string.Empty;
        private string mapName = string.Empty;
        private string observer1 = string.Empty;
        private string inspector2 = string.Empty;
        private string location = string.Empty;
        private string place = string.Empty;
        private string weather = string.Empty;
        private string temperature = string.Empty;
        private string windSpeed = string.Empty;
        private string worker1 = string.Empty;
        private string inspector3 = string.Empty;
        private string worker2 = string.Empty;
        private string inspector4 = string.Empty;
        private string inspectionPointName = string.Empty;
        private string observer2 = string.Empty;
        private string observeDate = string.Empty;
        private string signType = string.Empty;
        private string inspector5 = string.Empty;
        private string worker3 = string.Empty;
        private string inspector6 = string.Empty;
        private string worker4 = string.Empty;
        private string inspector7 = string.Empty;
        private string surveyingType = string.Empty;

        /// <summary>
        /// Leaves every field at its default; XmlSerializer needs a parameterless constructor to
        /// build the instance it fills.
        /// </summary>
        internal ReportSettings() { }

        /// <summary>
        /// Load uses this when no file exists; the parsing happens in InitFromIniData.
        /// </summary>
        internal ReportSettings(string iniData) { InitFromIniData(iniData); }

        /// <summary>
        /// AreaName, like TakeOffTime, LandingTime, AltitudeAboveSea, SiteName, MapName, Location,
        /// Place, Weather, Temperature, WindSpeed, InspectionPointName, ObserveDate, SignType and
        /// SurveyingType, is saved only in the XML file and never in BuildSummary's line.
        /// </summary>
        public string AreaName { get { return areaName; } set { areaName = value; } }

        public string WorkOrganization { get { return workOrganization; } set { workOrganization = value; } }

        public string PlanOrganization { get { return planOrganization; } set { planOrganization = value; } }

        public string WorkName { get { return workName; } set { workName = value; } }

        public string ChiefName { get { return chiefName; } set { chiefName = value; } }

        public string ManagerName { get { return managerName; } set { managerName = value; } }

        public string OperatorName { get { return operatorName; } set { operatorName = value; } }

        public string Inspector1 { get { return inspector1; } set { inspector1 = value; } }

        public string UavDeviceName { get { return uavDeviceName; } set { uavDeviceName = value; } }

        public string UavDeviceID { get { return uavDeviceID; } set { uavDeviceID = value; } }

        public string TakeOffTime { get { return takeOffTime; } set { takeOffTime = value; } }

        public string LandingTime { get { return landingTime; } set { landingTime = value; } }

        public string GroundSpeed { get { return groundSpeed; } set { groundSpeed = value; } }

        public string Altitude { get { return altitude; } set { altitude = value; } }

        public string AltitudeAboveSea { get { return altitudeAboveSea; } set { altitudeAboveSea = value; } }

        public string Multiplicity { get { return multiplicity; } set { multiplicity = value; } }

        public string SiteName { get { return siteName; } set { siteName = value; } }

        public string MapName { get { return mapName; } set { mapName = value; } }

        public string Observer1 { get { return observer1; } set { observer1 = value; } }

        public string Inspector2 { get { return inspector2; } set { inspector2 = value; } }

        public string Location { get { return location; } set { location = value; } }

        public string Place { get { return place; } set { place = value; } }

        public string Weather { get { return weather; } set { weather = value; } }

        public string Temperature { get { return temperature; } set { temperature = value; } }

        public string WindSpeed { get { return windSpeed; } set { windSpeed = value; } }

        public string Worker1 { get { return worker1; } set { worker1 = value; } }

        public string Inspector3 { get { return inspector3; } set { inspector3 = value; } }

        public string Worker2 { get { return worker2; } set { worker2 = value; } }

        public string Inspector4 { get { return inspector4; } set { inspector4 = value; } }

        public string InspectionPointName { get { return inspectionPointName; } set { inspectionPointName = value; } }

        public string Observer2 { get { return observer2; } set { observer2 = value; } }

        public string ObserveDate { get { return observeDate; } set { observeDate = value; } }

        public string SignType { get { return signType; } set { signType = value; } }

        public string Inspector5 { get { return inspector5; } set { inspector5 = value; } }

        public string Worker3 { get { return worker3; } set { worker3 = value; } }

        public string Inspector6 { get { return inspector6; } set { inspector6 = value; } }

        public string Worker4 { get { return worker4; } set { worker4 = value; } }

        public string Inspector7 { get { return inspector7; } set { inspector7 = value; } }

        public string SurveyingType { get { return surveyingType; } set { surveyingType = value; } }

        public int CalibScnIndex { get { return calibScnIndex; } set { calibScnIndex = value; } }

        /// <summary>
        /// When the file exists, iniData is ignored and the XML alone decides every value;
        /// properties missing from the XML keep their defaults.
        /// </summary>
        internal static ReportSettings Load(string dataDirectory, string iniData)
        {
            string filePath = Path.Combine(dataDirectory, "ZalriZo.report");
            if (!File.Exists(filePath))
                return new ReportSettings(iniData);

            XmlSerializer serializer = new XmlSerializer(typeof(ReportSettings));

            // With CheckCharacters false, the reader accepts characters that XML forbids, such as
            // control characters, instead of throwing on them.
            XmlReaderSettings rs = new XmlReaderSettings()
            {
                CheckCharacters = false
            };

            // Both readers are disposed on return, so the file is closed before the caller gets
            // the result; malformed XML comes out as an InvalidOperationException from
            // Deserialize.
            using (StreamReader rd = new StreamReader(filePath))
            using (XmlReader xr = XmlReader.Create(rd, rs))
            {
                return serializer.Deserialize(xr) as ReportSettings;
            }
        }

        internal void Save(string dataDirectory)
        {
            // Writes to the same path Load reads, so the next Load returns what was saved here.
            string filePath = Path.Combine(dataDirectory, "ZalriZo.report");

            XmlSerializer serializer = new XmlSerializer(typeof(ReportSettings));

            // Passing false for append truncates any existing file, so each save replaces the old
            // content; the directory must already exist or the constructor throws.
            using (StreamWriter writer = new StreamWriter(filePath, false))
            {
                serializer.Serialize(writer, this);
            }
        }

        internal string BuildSummary()
        {
            // Produces 24 tab-separated tokens, a leading 1 and then 23 fields, with no trailing
            // tab.
            StringBuilder stb = new StringBuilder();

            // This 1 is the marker that InitFromIniData checks in array[0].
            stb.Append(1);
            stb.Append("\t");

            // This order must stay in step with the array indexes in InitFromIniData:
            // WorkOrganization is token 1 and Inspector7 is token 23.
            stb.Append(WorkOrganization); stb.Append("\t");
            stb.Append(PlanOrganization); stb.Append("\t");
            stb.Append(ChiefName); stb.Append("\t");
            stb.Append(ManagerName); stb.Append("\t");
            stb.Append(OperatorName); stb.Append("\t");
            stb.Append(Inspector1); stb.Append("\t");
            stb.Append(UavDeviceName); stb.Append("\t");
            stb.Append(UavDeviceID); stb.Append("\t");
            stb.Append(GroundSpeed); stb.Append("\t");
            stb.Append(Altitude); stb.Append("\t");
            stb.Append(Multiplicity); stb.Append("\t");
            stb.Append(Observer1); stb.Append("\t");
            stb.Append(Inspector2); stb.Append("\t");
            stb.Append(Worker1); stb.Append("\t");
            stb.Append(Inspector3); stb.Append("\t");
            stb.Append(Worker2); stb.Append("\t");
            stb.Append(Inspector4); stb.Append("\t");
            stb.Append(Observer2); stb.Append("\t");
            stb.Append(Inspector5); stb.Append("\t");
            stb.Append(Worker3); stb.Append("\t");
            stb.Append(Inspector6); stb.Append("\t");
            stb.Append(Worker4); stb.Append("\t");
            // A null property appends nothing and leaves an empty token, but a value holding a tab
            // adds tokens, so the line no longer has 24 parts and InitFromIniData ignores it.
            stb.Append(Inspector7);

            return stb.ToString();
        }

        private void InitFromIniData(string iniData)
        {
            // Null or empty input keeps every default.
            if (string.IsNullOrEmpty(iniData))
            {
                return;
            }

            // Empty tokens are kept: a 1 followed by 23 tabs splits into 24 parts that set every
            // field to an empty string.
            string[] array = iniData.Split(new char[] { '\t' });

            // Only a 24-part line is used; lines with 23 or 25 parts fall out of the switch and
            // leave all fields unchanged.
            switch (array.Length)
            {
                case 24:
                    // A 24-part line whose first token is not exactly 1 is ignored as a whole.
                    if (array[0] != "1")
                        break;

                    // array[1] through array[23] map in BuildSummary's order, so for
                    // "1\tOrgA\tOrgB\t..." WorkOrganization becomes OrgA and PlanOrganization
                    // becomes OrgB.
                    WorkOrganization = array[1];
                    PlanOrganization = array[2];
                    ChiefName = array[3];
                    ManagerName = array[4];
                    OperatorName = array[5];
                    Inspector1 = array[6];
                    UavDeviceName = array[7];
                    UavDeviceID = array[8];
                    GroundSpeed = array[9];
                    Altitude = array[10];
                    Multiplicity = array[11];
                    Observer1 = array[12];
                    Inspector2 = array[13];
                    Worker1 = array[14];
                    Inspector3 = array[15];
                    Worker2 = array[16];
                    Inspector4 = array[17];
                    Observer2 = array[18];
                    Inspector5 = array[19];
                    Worker3 = array[20];
                    Inspector6 = array[21];
                    Worker4 = array[22];
                    Inspector7 = array[23];
                    // The 15 XML-only fields and CalibScnIndex are never touched here, so they
                    // stay at their defaults.
                    break;
            }
        }
    }
}
