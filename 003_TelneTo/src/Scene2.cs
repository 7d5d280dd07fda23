
/// <summary>
/// Base command that keeps a name, a priority and running and paused flags, and calls a virtual
/// hook from each lifecycle method so that a CommandStack can drive it: the stack sets
/// CommandManager, then calls Start, Pause and Exit. Start sets IsRunning before OnStart and Exit
/// clears it after OnExit, so the hooks always see the command as running. UpdateCommands pops the
/// top of the managing stack and needs CommandManager to be set.
/// </summary>
public class  Scene2 : IHostApplication
{
    private string    _name;
    private int       _id;
    private bool      _runnning;
    private bool      _pausing;
    private CommandStack _commandManager;

    protected Scene2() : base()
    {
    }

    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }

    public int Priority
    {
        get { return _id; }
        set { _id = value; }
    }
    public bool IsRunning
    {
        get { return _runnning; }
        set { _runnning = value; }
    }

    public bool IsPausing
    {
        get { return _pausing; }
        set { _pausing = value; }
    }

    public CommandStack CommandManager
    {
        get { return _commandManager; }
        set { _commandManager = value; }
    }

    public void UpdateCommands()
    {
        CommandManager.PopCommand();
    }

    public void Start()
    {
        IsRunning = true;
        OnStart();
    }

    public void Pause(bool isPausing)
    {
        IsPausing = isPausing;
        OnPause();
    }

    public void Exit()
    {
        OnExit();
        IsRunning = false;
    }

    public virtual object SendMessage(string messageName, object param)
    {
        return OnMessage(messageName, param);
    }

    protected virtual void Dispose(bool disposing)
    {
    }

    // コマンドを開始する直前に呼ばれる.
    protected virtual void OnStart()
    {
    }

    // コマンドが終了するときに呼ばれる.
    protected virtual void OnExit()
    {
    }

    // 一時的にパスされるときに呼ばれる.
    protected virtual void OnPause()
    {
    }

    // メッセージが送られてきた時に呼ばれる.
    protected virtual object OnMessage(string messageName, object param)
    {
        // Null by default, which SendMessage passes back to its caller.
        return null;
    }
}
