/// <summary>
/// Rebuilds layers, blocks and styles from a binary stream, with each reader consuming fields in a
/// fixed order that must match how they were written. A style's first integer indexes the
/// document's layer list, so layers must be read before styles; read styles are kept in read order.
/// </summary>
internal class LightCadReader
{
	private readonly System.Collections.Generic.List<fj> styles = new System.Collections.Generic.List<fj>();

	private fd document;

	private void ReadLayer(System.IO.BinaryReader reader)
	{
		fm item = new fm
		{
			j = reader.ReadString(),
			k = System.Drawing.Color.FromArgb(reader.ReadInt32()),
			l = (TelneTo.Data.CadData.McLineType)reader.ReadInt32(),
			m = reader.ReadSingle(),
			n = reader.ReadBoolean(),
			o = reader.ReadBoolean(),
			p = reader.ReadString(),
			q = reader.ReadString()
		};
		document.f(item);
	}

	private void ReadBlock(System.IO.BinaryReader reader)
	{
		document.m(new ff(reader.ReadString()));
	}

	private void ReadStyle(System.IO.BinaryReader reader)
	{
		fj item = new fj(document.l[reader.ReadInt32()])
		{
			l = reader.ReadBoolean(),
			m = System.Drawing.Color.FromArgb(reader.ReadInt32()),
			n = reader.ReadBoolean(),
			o = (TelneTo.Data.CadData.McLineType)reader.ReadInt32(),
			p = reader.ReadBoolean(),
			q = reader.ReadSingle(),
			r = reader.ReadString(),
			s = reader.ReadString()
		};
		styles.Add(item);
	}
}
