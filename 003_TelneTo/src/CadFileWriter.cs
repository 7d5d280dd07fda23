internal partial class CadFileWriter
{
	private readonly fd document;

	private cs writer;

	private readonly System.Collections.Generic.Dictionary<int, int> colorIndices;

	private readonly ColorEntry[] standardColors;

	/// <summary>
	/// Next index given to a colour that matches none of the standard colours; RegisterColor
	/// increments it after each use.
	/// </summary>
	private int nextColorIndex;

	internal static void Save(string path, fd document)
	{
		new CadFileWriter(document).Write(path);
	}

	private void Write(string path)
	{
		writer = new cs();
		try
		{
			// If writer.b fails, an IOException is raised; writer.c runs in finally either way.
			if (!writer.b(path))
			{
				throw new System.IO.IOException(ResourceStrings.a(13835));
			}
			// Every shape colour is registered, with its colour record written, before line types,
			// layers and the sheet, so the indices GetColorIndex looks up exist by the time groups
			// are written.
			foreach (fl item in document.n)
			{
				CollectColors(item);
			}
			WriteLineTypes();
			WriteLayers();
			WriteSheet();
			foreach (fl item2 in document.n)
			{
				h(item2);
			}
		}
		finally
		{
			writer.c();
		}
	}

	private unsafe void WriteLayers()
	{
		cu record = default(cu);
		int num = 1;
		foreach (fm item in document.l)
		{
			string name = item.j;
			// Layers are numbered from 1 in list order, with the number kept in r; their colours
			// are registered only after every layer record is written.
			record.b = (item.n ? 1 : 0);
			record.c = name;
			writer.n(1, &record);
			item.r = num++;
		}
		foreach (fm item2 in document.l)
		{
			RegisterColor(item2.k);
		}
	}

	private void CollectColors(fl group)
	{
		foreach (fi item in group.a.e)
		{
			if (item is fs shape)
			{
				// Styles that take their colour from the layer (l true) are skipped here, because
				// WriteLayers registers layer colours.
				if (!shape.a.l)
				{
					RegisterColor(shape.a.m);
				}
			}
			else if (item is fl childGroup)
			{
				CollectColors(childGroup);
			}
		}
	}

	private unsafe void RegisterColor(System.Drawing.Color color)
	{
		// The key includes alpha, so a half-transparent red matches neither the standard red nor
		// an opaque red and gets its own entry.
		int argb = color.ToArgb();
		int key = argb;
		if (colorIndices.ContainsKey(key))
		{
			return;
		}
		// A match among the first 16 standard colours writes a named record and reuses that
		// entry's Index; any other colour writes an RGB record and takes nextColorIndex.
		for (int i = 0; i < 16; i++)
		{
			int num = standardColors[i].Argb;
			int num2 = key;
			if (num == num2)
			{
				cx record = default(cx);
				record.b = standardColors[i].Name;
				writer.n(2, &record);
				colorIndices[key] = standardColors[i].Index;
				return;
			}
		}
		cy record2 = default(cy);
		record2.a = color.R;
		record2.b = color.G;
		record2.c = color.B;
		writer.n(3, &record2);
		colorIndices[key] = nextColorIndex++;
	}

	private unsafe void WriteLineTypes()
	{
		cv record = default(cv);
		record.b = ResourceStrings.a(12776);
		writer.n(4, &record);
		record.b = ResourceStrings.a(12765);
		writer.n(4, &record);
		record.b = ResourceStrings.a(12739);
		writer.n(4, &record);
		record.b = ResourceStrings.a(12744);
		writer.n(4, &record);
		record.b = ResourceStrings.a(12734);
		writer.n(4, &record);
		cz record2 = default(cz);
		record2.a = 0.13;
		writer.n(6, &record2);
		record2.a = 0.18;
		writer.n(6, &record2);
		record2.a = 0.25;
		writer.n(6, &record2);
		record2.a = 0.35;
		writer.n(6, &record2);
		record2.a = 0.5;
		writer.n(6, &record2);
		da record3 = default(da);
		record3.b = ResourceStrings.a(12693);
		writer.n(7, &record3);
	}

	private unsafe void WriteSheet()
	{
		ct record = default(ct);
		record.b = 9;
		record.c = 0;
		record.d = 1189;
		record.e = 841;
		record.f = ResourceStrings.a(12699);
		writer.o(1, &record);
	}

	private void WriteEntity(EntityBase entity, fj style)
	{
		switch (entity)
		{
		// Cases are tried in order; SummaryView and any unmatched type write nothing.
		case MarkerStyle marker:
			j(marker, style);
			break;
		case ValueLabel label:
			k(label, style);
			break;
		case LineStyle line:
			l(line, style);
			break;
		case BoxSize box:
			m(box, style);
			break;
		case fp polygon:
			n(polygon.a, style, closed: true);
			break;
		case fq polyline:
			n(polyline.a, style, closed: false);
			break;
		case SummaryView:
			break;
		case TextLayer text:
			o(text, style);
			break;
		}
	}

	private int GetColorIndex(fj style)
	{
		// Both branches index colorIndices directly, so a colour not registered earlier in Write
		// throws KeyNotFoundException.
		if (!style.l)
		{
			return colorIndices[style.m.ToArgb()];
		}
		return colorIndices[style.k.k.ToArgb()];
	}

	private static int GetLineTypeCode(fj style)
	{
		// The layer's line type is used when n is set, as for the colour's l; otherwise the style's
		// own. Unknown types fall back to solid (1).
		TelneTo.Data.CadData.McLineType mcLineType = (style.n ? style.k.l : style.o);
		// The loader's ToLineType maps each code back to the same type: 3 to Dash, 10 to DashDot,
		// 12 to DashDotDot and 7 to Dot.
		switch (mcLineType)
		{
		case TelneTo.Data.CadData.McLineType.Solid:
			return 1;
		case TelneTo.Data.CadData.McLineType.Dot:
			return 7;
		case TelneTo.Data.CadData.McLineType.Dash:
			return 3;
		case TelneTo.Data.CadData.McLineType.DashDot:
			return 10;
		case TelneTo.Data.CadData.McLineType.DashDotDot:
			return 12;
		default:
			return 1;
		}
	}

	private readonly struct ColorEntry
	{
		private readonly int argb;

		private readonly string name;

		private readonly int index;

		internal int Argb => argb;

		internal string Name => name;

		internal int Index => index;

		internal ColorEntry(System.Drawing.Color color, string name, int index)
		{
			// The ARGB value is computed once here so it compares directly with RegisterColor's
			// key.
			argb = color.ToArgb();
			this.name = name;
			this.index = index;
		}
	}
}
