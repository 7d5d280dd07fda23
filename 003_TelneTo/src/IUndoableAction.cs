/// <summary>
/// An action that reports success from Invoke and can then be undone and redone.
/// </summary>
public interface IUndoableAction
{
	bool Invoke();

	void Undo();

	void Redo();
}
