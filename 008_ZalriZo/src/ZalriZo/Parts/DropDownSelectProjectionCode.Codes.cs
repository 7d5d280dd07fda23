using System;
using System.Collections.Generic;

namespace ZalriZo.Parts
{
	/// <summary>
	/// DropDownSelectProjectionCode's list: the EPSG codes MsfView's CoordinateProjector handles (the
	/// 19 Japanese plane rectangular zones on JGD2000 and JGD2011, and WGS 84 UTM north and south),
	/// its load under a heading row, and the search that narrows it.
	/// </summary>
	public partial class DropDownSelectProjectionCode
	{
		private static readonly string[] zoneNumerals = { "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX", "X", "XI", "XII", "XIII", "XIV", "XV", "XVI", "XVII", "XVIII", "XIX" };

		/// <summary> Each code with its name, made of the datum and the zone. </summary>
		internal static IEnumerable<KeyValuePair<int, string>> Codes()
		{
			for (int i = 0; i < zoneNumerals.Length; i++)
				yield return new KeyValuePair<int, string>(2443 + i, "JGD2000 / Japan Plane Rectangular CS " + zoneNumerals[i]);
			for (int i = 0; i < zoneNumerals.Length; i++)
				yield return new KeyValuePair<int, string>(6669 + i, "JGD2011 / Japan Plane Rectangular CS " + zoneNumerals[i]);
			for (int zone = 1; zone <= 60; zone++)
				yield return new KeyValuePair<int, string>(32600 + zone, "WGS 84 / UTM zone " + zone + "N");
			for (int zone = 1; zone <= 60; zone++)
				yield return new KeyValuePair<int, string>(32700 + zone, "WGS 84 / UTM zone " + zone + "S");
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			SetTheme();
			LoadCodes(string.Empty);
		}

		private void TextSearch_TextChanged(object sender, EventArgs e)
		{
			LoadCodes(textSearch.Text);
		}

		/// <summary> Fills the grid with the codes whose name or number holds the search text. </summary>
		private void LoadCodes(string search)
		{
			initialized = false;
			list.Clear();
			list.Add(new KeyValuePair<int, string>(-1, string.Empty));
			foreach (KeyValuePair<int, string> code in Codes())
			{
				if (code.Value.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0 || code.Key.ToString().Contains(search))
					list.Add(code);
			}
			grid.Rows.Count = list.Count;
			for (int i = 0; i < list.Count; i++)
				grid[i, 0] = list[i].Value;
			SetRowsStyle();
			initialized = true;
		}
	}
}
