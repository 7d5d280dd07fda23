internal partial class CadDocumentLoader
{
	/// <summary>
	/// Layers keyed by the index each layer record arrives with; entry 0 is null, so a style that
	/// references layer 0 gets no layer object.
	/// </summary>
	private readonly System.Collections.Generic.Dictionary<int, fm> layers = new System.Collections.Generic.Dictionary<int, fm>();

	/// <summary>
	/// Colour and width tables keyed by index; the constructor seeds defaults, and a file record
	/// with the same index replaces them.
	/// </summary>
	private readonly System.Collections.Generic.Dictionary<int, System.Drawing.Color> colors = new System.Collections.Generic.Dictionary<int, System.Drawing.Color>();

	private readonly System.Collections.Generic.Dictionary<int, float> widths = new System.Collections.Generic.Dictionary<int, float>();

	/// <summary>
	/// Blocks opened by StartBlock, keyed by the record's name; a repeated name replaces the
	/// earlier entry.
	/// </summary>
	private readonly System.Collections.Generic.Dictionary<string, ff> blocks = new System.Collections.Generic.Dictionary<string, ff>();

	private readonly fk stylePool = new fk();

	private fd document;

	/// <summary>
	/// Block that every entity handler adds to; StartBlock replaces it, and so does Read before the
	/// final pass.
	/// </summary>
	private ff currentBlock;

	internal CadDocumentLoader()
	{
		// Default palette for indices 1 to 16 and widths for 1 to 9, used when a file references
		// an index it never defines.
		colors[1] = System.Drawing.Color.FromArgb(0, 0, 0);
		colors[2] = System.Drawing.Color.FromArgb(255, 0, 0);
		colors[3] = System.Drawing.Color.FromArgb(0, 255, 0);
		colors[4] = System.Drawing.Color.FromArgb(0, 0, 255);
		colors[5] = System.Drawing.Color.FromArgb(255, 255, 0);
		colors[6] = System.Drawing.Color.FromArgb(255, 0, 255);
		colors[7] = System.Drawing.Color.FromArgb(0, 255, 255);
		colors[8] = System.Drawing.Color.FromArgb(255, 255, 255);
		colors[9] = System.Drawing.Color.FromArgb(192, 0, 128);
		colors[10] = System.Drawing.Color.FromArgb(192, 128, 64);
		colors[11] = System.Drawing.Color.FromArgb(255, 128, 0);
		colors[12] = System.Drawing.Color.FromArgb(128, 192, 128);
		colors[13] = System.Drawing.Color.FromArgb(0, 128, 255);
		colors[14] = System.Drawing.Color.FromArgb(128, 64, 255);
		colors[15] = System.Drawing.Color.FromArgb(192, 192, 192);
		colors[16] = System.Drawing.Color.FromArgb(128, 128, 128);
		widths[1] = 0.13f;
		widths[2] = 0.18f;
		widths[3] = 0.25f;
		widths[4] = 0.35f;
		widths[5] = 0.5f;
		widths[6] = 0.7f;
		widths[7] = 1f;
		widths[8] = 1.4f;
		widths[9] = 2f;
		// Index 0 maps to null so CreateStyle can look up layer 0 without throwing.
		layers[0] = null;
	}

	internal static fd Load(string path)
	{
		return new CadDocumentLoader().Read(path);
	}

	private static TelneTo.Data.CadData.McLineType ToLineType(int code)
	{
		// Codes that share a pattern collapse to one type: 11 gives DashDot and 13 gives
		// DashDotDot. Codes outside 1 to 15 fall back to Solid, as 1 does.
		switch (code)
		{
		case 1:
			return TelneTo.Data.CadData.McLineType.Solid;
		case 2:
		case 3:
			return TelneTo.Data.CadData.McLineType.Dash;
		case 4:
		case 8:
		case 10:
		case 11:
			return TelneTo.Data.CadData.McLineType.DashDot;
		case 7:
			return TelneTo.Data.CadData.McLineType.Dot;
		case 5:
		case 6:
		case 9:
		case 12:
		case 13:
		case 14:
		case 15:
			return TelneTo.Data.CadData.McLineType.DashDotDot;
		default:
			return TelneTo.Data.CadData.McLineType.Solid;
		}
	}

	private fd Read(string path)
	{
		document = new fd();
		// The working directory moves to the temp folder while the file is read, and finally
		// restores it even when opening or a pass throws.
		string currentDirectory = System.IO.Directory.GetCurrentDirectory();
		System.IO.Directory.SetCurrentDirectory(System.IO.Path.GetTempPath());
		cs reader = new cs();
		try
		{
			// If opening returns false, FileLoadException is raised; the finally block still
			// closes the reader.
			if (!reader.a(path))
			{
				throw new System.IO.FileLoadException(ResourceStrings.a(12639));
			}
			// Each call runs a pass whose records come back through HandleRecord; entities
			// reported in these four passes go to the block StartBlock most recently opened.
			reader.d(new cq(HandleRecord));
			reader.f(new cq(HandleRecord));
			reader.i(new cq(HandleRecord));
			reader.l(new cq(HandleRecord));
			// A fresh block is registered with the document before the last pass, so that pass's
			// entities land in it unless a block record switches currentBlock.
			currentBlock = new ff();
			document.m(currentBlock);
			document.q(new fg(currentBlock));
			reader.m(new cq(HandleRecord));
		}
		finally
		{
			reader.c();
			System.IO.Directory.SetCurrentDirectory(currentDirectory);
		}
		return document;
	}

	/// <summary>
	/// kind selects the record type that data points to; index is passed only to the layer, colour
	/// and width handlers and to the two double-array handlers.
	/// </summary>
	private unsafe void HandleRecord(int kind, nint data, int index)
	{
		switch ((cr)kind)
		{
		case cr.b:
			StartBlock((dl*)(void*)data);
			break;
		case cr.c:
			f((ct*)(void*)data);
			break;
		case cr.d:
			AddLine((dc*)(void*)data);
			break;
		case cr.e:
			AddCircle((PlotArea*)(void*)data);
			break;
		case cr.f:
			AddEllipse((PlotAreaExtended*)(void*)data);
			break;
		case cr.g:
			AddArc((ViewBounds*)(void*)data);
			break;
		case cr.h:
			AddEllipticArc((ViewFrame*)(void*)data);
			break;
		case cr.i:
			p((dd*)(void*)data);
			break;
		case cr.j:
			q((di*)(void*)data);
			break;
		case cr.k:
			AddSymbol((db*)(void*)data);
			break;
		case cr.z:
			g((dm*)(void*)data);
			break;
		case cr.ai:
			s((double*)(void*)data, index);
			break;
		// The kinds listed here are accepted and ignored; any kind not named in the switch throws
		// ArgumentOutOfRangeException with the raw value.
		case cr.a:
		case cr.l:
		case cr.m:
		case cr.n:
		case cr.o:
		case cr.p:
		case cr.q:
		case cr.r:
		case cr.s:
		case cr.t:
		case cr.u:
		case cr.v:
		case cr.w:
		case cr.x:
		case cr.y:
		case cr.aa:
		case cr.ac:
		case cr.ae:
		case cr.af:
		case cr.ah:
			break;
		default:
			throw new System.ArgumentOutOfRangeException(ResourceStrings.a(12605), kind, null);
		case cr.ab:
			AddLayer((cu*)(void*)data, index);
			break;
		case cr.ad:
			AddColor((cy*)(void*)data, index);
			break;
		case cr.ag:
			AddWidth((cz*)(void*)data, index);
			break;
		case cr.aj:
			t((double*)(void*)data, index);
			break;
		}
	}

	private unsafe void StartBlock(dl* record)
	{
		currentBlock = new ff();
		blocks[(*record).c] = currentBlock;
	}

	private unsafe void AddLayer(cu* record, int index)
	{
		// The layer flag n is set only when field b equals 1; the layer is also kept under its
		// index for CreateStyle.
		fm item = new fm((*record).c)
		{
			n = (*record).b == 1
		};
		document.f(item);
		layers[index] = item;
	}

	private unsafe void AddColor(cy* record, int index)
	{
		// FromArgb(r, g, b) gives an opaque colour and throws if a channel falls outside 0 to 255.
		colors[index] = System.Drawing.Color.FromArgb((int)(*record).a, (int)(*record).b, (int)(*record).c);
	}

	private unsafe void AddWidth(cz* record, int index)
	{
		widths[index] = (float)(*record).a;
	}

	private unsafe void AddLine(dc* record)
	{
		// The first four fields are the layer, colour, line-type and width indices; the other four
		// go to the block unchanged.
		fj style = CreateStyle((*record).a, (*record).b, (*record).c, (*record).d);
		currentBlock.v(style, (*record).e, (*record).f, (*record).g, (*record).h);
	}

	private unsafe void AddCircle(PlotArea* record)
	{
		fj style = CreateStyle((*record).Left, (*record).Top, (*record).Right, (*record).Bottom);
		currentBlock.ag(style, (*record).Scale, (*record).OffsetX, (*record).OffsetY);
	}

	private unsafe void AddEllipse(PlotAreaExtended* record)
	{
		fj style = CreateStyle((*record).Left, (*record).Top, (*record).Right, (*record).Bottom);
		// A Layer field of 0 passes Weight before Opacity; any other value swaps them.
		if ((*record).Layer == 0)
		{
			currentBlock.ak(style, (*record).ScaleX, (*record).ScaleY, (*record).ScaleZ, (*record).Weight, (*record).Opacity);
		}
		else
		{
			currentBlock.ak(style, (*record).ScaleX, (*record).ScaleY, (*record).ScaleZ, (*record).Opacity, (*record).Weight);
		}
	}

	private unsafe void AddArc(ViewBounds* record)
	{
		// A record whose Height falls outside [0, 360) is dropped before a style is built: 359.9
		// is kept, while 360 or -1 is skipped.
		if ((*record).Height < 0.0 || (*record).Height >= 360.0)
		{
			return;
		}
		fj style = CreateStyle((*record).X1, (*record).Y1, (*record).X2, (*record).Y2);
		currentBlock.ao(style, (*record).Zoom, (*record).Rotation, (*record).Tilt, (*record).Width, (*record).Height);
	}

	private unsafe void AddEllipticArc(ViewFrame* record)
	{
		// As in AddArc, a Thickness outside [0, 360) drops the record; Count then chooses whether
		// Ratio or Offset is passed first.
		if ((*record).Thickness < 0.0 || (*record).Thickness >= 360.0)
		{
			return;
		}
		fj style = CreateStyle((*record).Left, (*record).Top, (*record).Right, (*record).Bottom);
		if ((*record).Count == 0)
		{
			currentBlock.@as(style, (*record).Margin, (*record).Padding, (*record).Spacing, (*record).Gap, (*record).Ratio, (*record).Offset, (*record).Thickness);
		}
		else
		{
			currentBlock.@as(style, (*record).Margin, (*record).Padding, (*record).Spacing, (*record).Gap, (*record).Offset, (*record).Ratio, (*record).Thickness);
		}
	}

	private unsafe void AddSymbol(db* record)
	{
		// Line type and width indices are fixed at 1, so a symbol gets a Solid line and whatever
		// width index 1 holds, which is 0.13 unless the file redefines it.
		fj style = CreateStyle((*record).a, (*record).b, 1, 1);
		ShapeKind kind;
		switch ((*record).e)
		{
		case 1:
			kind = ShapeKind.Linear;
			break;
		case 2:
			kind = ShapeKind.Radial;
			break;
		case 3:
			kind = ShapeKind.Square;
			break;
		case 4:
			kind = ShapeKind.Circle;
			break;
		case 5:
			kind = ShapeKind.Diamond;
			break;
		case 6:
			kind = ShapeKind.Triangle;
			break;
		case 7:
			kind = ShapeKind.Star;
			break;
		// Codes outside 1 to 7 get the same Square shape as code 3.
		default:
			kind = ShapeKind.Square;
			break;
		}
		// Field g is scaled by 2.5 before it is passed, so g = 2 gives 5.
		currentBlock.r(style, (*record).c, (*record).d, kind, 2.5 * (*record).g, (*record).f);
	}

	private fj CreateStyle(int layerIndex, int colorIndex, int lineTypeIndex, int widthIndex)
	{
		// The indexer throws KeyNotFoundException for a layer, colour or width index missing from
		// its table. Flags l and n stay false, so the writer uses this style's own colour and line
		// type, not the layer's. The method returns the result of stylePool.b, not item.
		fj item = new fj(layers[layerIndex])
		{
			l = false,
			m = colors[colorIndex],
			n = false,
			o = ToLineType(lineTypeIndex),
			p = false,
			q = widths[widthIndex]
		};
		return stylePool.b(item);
	}
}
