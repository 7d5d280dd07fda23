using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Msf.Geometry;

namespace MsfPointCloudViewer.Commands {
	public partial class CmdImportPoints {
		public CmdImportPoints() {
			InitializeComponent();
			m_params = new InputParams();
		}

		/// <summary>
		/// Asks for a point file and imports it; the command ends either way.
		/// </summary>
		private void button1_Click(object sender, EventArgs e) {
			using (OpenFileDialog dialog = new OpenFileDialog()) {
				string patterns = string.Join(";", sm_extensions.Concat(sm_asciiExtensions).Distinct().Select(x => "*" + x));
				dialog.Filter = "Point files (" + patterns + ")|" + patterns;
				if (dialog.ShowDialog(this) == DialogResult.OK)
					ImportFiles(new[] { dialog.FileName });
			}
			ExitCommand();
		}

		/// <summary>
		/// Reads the points of the files and shows them all in the main view. An MsfPcd file is
		/// recognised by its signature, any other file of an ASCII extension is read as text
		/// columns. False when a file is of neither kind; nothing is shown then.
		/// </summary>
		internal static bool ImportFiles(IEnumerable<string> paths) {
			var points = new List<Point3>();
			var colors = new List<Color>();
			Color color = AppHub.Services.ViewSettings.CurrentColor;
			if (color.A == 0)
				color = Color.Black;
			foreach (string path in paths) {
				if (IsMsfPcd(path))
					ReadMsfPcd(path, points, colors, color);
				else if (sm_asciiExtensions.Contains(Path.GetExtension(path).ToLowerInvariant()))
					ReadAscii(path, points, colors, color);
				else
					return false;
			}
			AppHub.MainWindow.SetPoints(points.ToArray(), colors.ToArray());
			return true;
		}

		private static bool IsMsfPcd(string path) {
			byte[] magic = PointCloudReader.GetMagicBytes();
			byte[] head = new byte[magic.Length];
			using (FileStream fs = File.OpenRead(path))
				return fs.Read(head, 0, head.Length) == head.Length && head.SequenceEqual(magic);
		}

		/// <summary>
		/// Reads the X, Y, Z (and intensity, when present) fields of every record.
		/// </summary>
		private static void ReadMsfPcd(string path, List<Point3> points, List<Color> colors, Color color) {
			using (PointCloudReader reader = new PointCloudReader()) {
				if (!reader.Open(path))
					throw new InvalidDataException(path);
				PointField Field(string name) => reader.Fields.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
				PointField x = Field("x"), y = Field("y"), z = Field("z"), intensity = Field("intensity");
				byte[] record = new byte[reader.RecordSize];
				var values = new List<double>();
				using (BinaryReader br = new BinaryReader(new MemoryStream(record))) {
					double Value(PointField f) {
						br.BaseStream.Position = f.Offset;
						return f.ToDouble(f.Read(br));
					}
					while (reader.ReadRecord(record, 0)) {
						points.Add(new Point3(Value(x), Value(y), Value(z)));
						if (intensity != null)
							values.Add(Value(intensity));
					}
				}
				AddColors(colors, values, points.Count - colors.Count, color);
			}
		}

		/// <summary>
		/// Reads text columns X Y Z [intensity], separated by spaces, tabs, commas or semicolons.
		/// A file whose head names the columns "[N,X,Y,Z,INTENSITY]" has a point number first.
		/// Lines that do not start with three numbers (headers, comments) are skipped.
		/// </summary>
		private static void ReadAscii(string path, List<Point3> points, List<Color> colors, Color color) {
			int first = HasPointCloudHeaderInFile(path) ? 1 : 0;
			var values = new List<double>();
			int count = 0;
			foreach (string line in File.ReadLines(path)) {
				string[] cols = line.Split(new[] { ' ', '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
				double[] v = new double[4];
				int n = 0;
				while (n < 4 && first + n < cols.Length && double.TryParse(cols[first + n], NumberStyles.Float, CultureInfo.InvariantCulture, out v[n]))
					n++;
				if (n < 3)
					continue;
				points.Add(new Point3(v[0], v[1], v[2]));
				values.Add(n == 4 ? v[3] : double.NaN);
				count++;
			}
			AddColors(colors, values.Any(double.IsNaN) ? new List<double>() : values, count, color);
		}

		/// <summary>
		/// Intensities give grey levels up to 200 (so that the brightest stays visible on the white
		/// view): scaled to the highest one, or with the view settings' Stretch colour type
		/// stretched over their range (from the lowest to the highest one with auto range);
		/// without them every point takes the view settings' colour.
		/// </summary>
		private static void AddColors(List<Color> colors, List<double> intensities, int count, Color color) {
			if (intensities.Count == 0) {
				colors.AddRange(Enumerable.Repeat(color, count));
				return;
			}
			DrawSettings vs = AppHub.Services.ViewSettings;
			bool stretch = vs.ColorType == Overlay.Stretch;
			double min = !stretch ? 0 : vs.AutoSize ? intensities.Min() : vs.RangeMin;
			double max = stretch && !vs.AutoSize ? vs.RangeMax : intensities.Max();
			double span = Math.Max(max - min, 1e-9);
			foreach (double i in intensities) {
				int g = (int)Math.Round(Math.Max(0, Math.Min(1, (i - min) / span)) * 200);
				colors.Add(Color.FromArgb(g, g, g));
			}
		}
	}
}
