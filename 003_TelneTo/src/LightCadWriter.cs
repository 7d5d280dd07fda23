internal partial class LightCadWriter
{
	private const string FileSignature = "MSF LightCadData File\0";

	private readonly fd document;

	private int entityCount;

	internal static void Save(System.IO.Stream stream, bool leaveOpen, fd document)
	{
		new LightCadWriter(document).WriteTo(stream, leaveOpen);
	}

	/// <summary>
	/// Sections go out in a fixed order: header text, an int 0, the layer table, a placeholder
	/// entity count, then every group. The count is patched in at the end, so the stream must
	/// support Position and Seek.
	/// </summary>
	internal void WriteTo(System.IO.Stream stream, bool leaveOpen)
	{
		using System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(stream, System.Text.Encoding.UTF8, leaveOpen);
		string text = ResourceStrings.a(12448);
		char[] array = text.ToCharArray();
		int num = 0;
		while (num < array.Length)
		{
			char value2 = array[num];
			binaryWriter.Write(value2);
			num++;
		}
		binaryWriter.Write(0);
		binaryWriter.Write(document.l.Count);
		foreach (fm item in document.l)
		{
			// A name is stored as its length in chars followed by its UTF-16 bytes, so "A1" writes
			// 2 and then 4 bytes.
			binaryWriter.Write(item.j.Length);
			byte[] bytes = System.Text.Encoding.Unicode.GetBytes(item.j);
			num = 0;
			while (num < bytes.Length)
			{
				byte value = bytes[num];
				binaryWriter.Write(value);
				num++;
			}
			binaryWriter.Write(ToArgbValue(item.k));
			binaryWriter.Write(ToLineTypeCode(item.l));
		}
		int num2 = 0;
		// Layers are renumbered from 0 in list order; WriteStyle writes this number as the layer
		// reference.
		foreach (fm item2 in document.l)
		{
			item2.r = num2++;
		}
		long position = stream.Position;
		binaryWriter.Write(0);
		foreach (fl item3 in document.n)
		{
			f(binaryWriter, item3);
		}
		stream.Seek(position, System.IO.SeekOrigin.Begin);
		binaryWriter.Write(entityCount);
	}

	private static uint ToArgbValue(System.Drawing.Color color)
	{
		// Alpha is forced to 0xFF whatever the colour's own alpha; red 255, green 0, blue 0 gives
		// 0xFFFF0000.
		return 4278190080u | ((uint)color.R << 16) | ((uint)color.G << 8) | color.B;
	}

	private static int ToLineTypeCode(TelneTo.Data.CadData.McLineType lineType)
	{
		switch (lineType)
		{
		case TelneTo.Data.CadData.McLineType.Dot:
			return 1;
		case TelneTo.Data.CadData.McLineType.Dash:
			return 2;
		case TelneTo.Data.CadData.McLineType.DashDot:
			return 3;
		case TelneTo.Data.CadData.McLineType.DashDotDot:
			return 4;
		default:
			// Solid and any unlisted type both give 0.
			return 0;
		}
	}

	private void WriteEntity(System.IO.BinaryWriter writer, EntityBase entity, fj style)
	{
		bool flag = false;
		switch (entity)
		{
		case MarkerStyle marker:
			flag = i(writer, marker, style);
			break;
		case ValueLabel label:
			flag = p(writer, label);
			break;
		case LineStyle line:
			flag = q(writer, line);
			break;
		case BoxSize box:
			flag = r(writer, box);
			break;
		case fp polygon:
			flag = s(writer, polygon.a, closed: true);
			break;
		case fq polyline:
			flag = s(writer, polyline.a, closed: false);
			break;
		case SummaryView:
			break;
		case TextLayer text:
			flag = t(writer, text);
			break;
		}
		// A style follows only entities whose writer returned true; SummaryView and unmatched
		// types leave flag false and write nothing.
		if (flag)
		{
			WriteStyle(writer, style);
		}
	}

	private void WriteStyle(System.IO.BinaryWriter writer, fj style)
	{
		writer.Write(style.k.r);
		if (style.l)
		{
			// 0 stands for the layer's colour and -1 for the layer's line type; otherwise the
			// style's own values follow.
			writer.Write(0u);
		}
		else
		{
			writer.Write(ToArgbValue(style.m));
		}
		if (style.n)
		{
			writer.Write(-1);
		}
		else
		{
			writer.Write(ToLineTypeCode(style.o));
		}
		// entityCount counts the styles written, which is the value WriteTo patches into the
		// placeholder.
		entityCount++;
	}
}
