using System.IO;
using ZalriZo.Data;
using TelneTo.Document;
using DialogState = Msf.Geometry.Segment;

/// <summary>
/// The export settings are kept per project (Local level) in the data folder; the subview lines
/// go along as JSON text in SubviewLineList.
/// </summary>
partial class ExportSettings
{
	private const string Section = "ExportSettings";
	private const string FileName = "ExportSettings.xml";

	/// <summary>
	/// A folder without the file gives the defaults.
	/// </summary>
	internal static ExportSettings Load(string folder)
	{
		ExportSettings settings = new ExportSettings();
		SettingsStore.Open(Path.Combine(folder, FileName)).LoadPropertiesAt(Section, MSettingSaveLevels.Local, settings);
		settings.SubviewLines = ParseSubviewLines(settings.SubviewLineList);
		return settings;
	}

	internal void Save(string folder)
	{
		SubviewLineList = SerializeSubviewLines();
		SettingsStore store = new SettingsStore(Path.Combine(folder, FileName));
		store.SavePropertiesAt(Section, MSettingSaveLevels.Local, this);
		store.Save();
	}

	private sealed partial class WidthFilterScope
	{
		public DialogState Segment;

		/// <summary>
		/// A line matches when both its ends are the segment's ends.
		/// </summary>
		internal bool Matches(SubviewLine line)
		{
			return line.SX == Segment.Start.X && line.SY == Segment.Start.Y
				&& line.EX == Segment.End.X && line.EY == Segment.End.Y;
		}
	}
}
