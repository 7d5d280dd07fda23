/// <summary>
/// Contract for a named host with running and pausing state, a CommandStack, start, pause and exit
/// calls, and named messages that return an object.
/// </summary>
public interface IHostApplication
{
	string Name { get; set; }

	bool IsRunning { get; set; }

	bool IsPausing { get; set; }

	CommandStack CommandManager { get; set; }

	void Start();

	void Pause(bool isPausing);

	void Exit();

	object SendMessage(string messageName, object param);
}
