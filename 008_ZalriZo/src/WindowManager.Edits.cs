using System.Collections.Generic;
using System.Linq;
using ZalriZo.Data;
using DialogState = Msf.Geometry.Segment;

/// <summary>
/// The edits the main window's commands make through AppState2.Config: section windows on the
/// model, and the subview lines of the export settings with one undo step per saved line. A saved
/// line is pending until Commit, which has the project write its export settings.
/// </summary>
internal sealed partial class WindowManager
{
	private readonly Stack<List<SubviewLine>> undoLines = new Stack<List<SubviewLine>>();

	private bool isDirty;

	/// <summary>
	/// Edits need a project whose trajectory is loaded.
	/// </summary>
	internal bool IsEditable()
	{
		return AppState2.Locale.Mode >= EditMode.Editing;
	}

	/// <summary>
	/// Opens another section window on the whole model, within the window limit.
	/// </summary>
	internal void Edit()
	{
		if (CanOpenForm())
		{
			OpenModelView(default(BlockStats), null);
		}
	}

	/// <summary>
	/// Sets the width of a subview line (adding the line when it is new), remembering the lines
	/// as they were for Undo.
	/// </summary>
	internal void SaveSubviewLine(in DialogState line, double width)
	{
		ExportSettings settings = AppState2.Locale.Export;
		undoLines.Push(Copy(settings.SubviewLines));
		settings.SetSubviewWidth(line, width);
		isDirty = true;
	}

	/// <summary>
	/// Puts the subview lines back as they were before the last saved line; nothing to undo does
	/// nothing.
	/// </summary>
	internal void Undo()
	{
		if (undoLines.Count == 0 || AppState2.Locale.Export == null)
		{
			return;
		}
		AppState2.Locale.Export.SubviewLines = undoLines.Pop();
		isDirty = true;
		Commit();
	}

	/// <summary>
	/// Has the project save its export settings when a line changed since the last commit.
	/// </summary>
	internal void Commit()
	{
		if (!isDirty)
		{
			return;
		}
		isDirty = false;
		AppState2.RaiseNotified(this, AppEvent.ExportSettingsChanged, null);
	}

	private static List<SubviewLine> Copy(List<SubviewLine> lines)
	{
		return lines.Select((SubviewLine e) => new SubviewLine(new DialogState(e.SX, e.SY, e.EX, e.EY), e.Width)).ToList();
	}
}
