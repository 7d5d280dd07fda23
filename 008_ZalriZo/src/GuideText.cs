using System;

/// <summary>
/// The guide line a tool shows while it waits for input; the main window shows each change.
/// </summary>
internal sealed class GuideText
{
	internal event EventHandler<DataEventArgs<string>> MessageChanged;

	internal void Show(string message)
	{
		MessageChanged?.Invoke(this, new DataEventArgs<string>(message));
	}

	internal void Clear()
	{
		Show(string.Empty);
	}
}
