/*
 * Keeps a stack of IHostApplication commands in which only the top one runs: pushing pauses the
 * current command and saves it beneath, and popping exits and disposes the current one and resumes
 * the one saved below it. Every started command gets this stack as its CommandManager.
 * CommandStarted fires after a command starts, StackChanged after each start and each pop, and
 * Exiting before the current command exits. Subclasses can veto a start through OnStartCommand and
 * see each exit through OnExitCommand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

public class  CommandStack : Component
{
    event EventHandler        EventStartCommand;
    event EventHandler        EventEndProcess;
    event EventHandler        _eventExitCommand;

    private IHostApplication Command;
    private          Stack<IHostApplication>  UnderCommands = new Stack<IHostApplication>();

    public CommandStack()
    {
    }

    public CommandStack(IContainer container)
    {
        container.Add(this);
    }

    public event EventHandler CommandStarted
    {
        // CommandStarted is stored in EventEndProcess, which only StartProcess raises.
        add    { EventEndProcess    += value; }
        remove { EventEndProcess    -= value; }
    }

    public event EventHandler StackChanged
    {
        // StackChanged is stored in EventStartCommand, which is raised both after a start and
        // after a pop.
        add { EventStartCommand += value; }
        remove { EventStartCommand -= value; }
    }

    public event EventHandler Exiting
    {
        add    { _eventExitCommand += value; }
        remove { _eventExitCommand -= value; }
    }

    // 現在処理中のコマンド.
    [Browsable(false)]
    public IHostApplication CurrentCommand
    {
        get { return Command; }
        private set { Command = value; }
    }

    // 一時停止中の直近のコマンド. なければ null.
    [Browsable(false)]
    public IHostApplication StackTop
    {
        get { return (UnderCommands.Count == 0) ? null : UnderCommands.Peek(); }
    }

    public bool PushCommandOfType(Type type, params object[] param)
    {
        // Builds the command with the constructor of type that matches param; a type that does not
        // implement IHostApplication reaches PushCommand as null.
        return this.PushCommand(Activator.CreateInstance(type, param) as IHostApplication);
    }

    public bool ReplaceCommand(IHostApplication command)
    {
        // Pops every command, exiting and disposing each, so the new one starts with nothing saved
        // below it.
        ClearCommands();
        return this.StartProcess(command);
    }

    public bool PushCommand(IHostApplication command)
    {
        if (CurrentCommand != null)
        {
            // Saves and pauses the running command before the new one replaces it, so PopCommand
            // can resume it later.
            UnderCommands.Push(CurrentCommand);
            CurrentCommand.Pause(true);
        }
        return this.StartProcess(command);
    }

    public void ClearCommands()
    {
        // Each PopCommand either resumes the next saved command or sets CurrentCommand to null, so
        // the loop ends once the stack is empty; each resumed command gets Pause(false) just
        // before it is exited.
        while (CurrentCommand != null)
        {
            PopCommand();
        }
    }
    
    public void PopCommand()
    {
        // コマンド無しなら無視.
        if (CurrentCommand == null)
        {
            return;
        }

        // Exiting is raised while the departing command is still current, so handlers can still
        // read it.
        _eventExitCommand?.Invoke(this, EventArgs.Empty);

        IHostApplication def = null;
        do
        {
            CurrentCommand.Exit();
            OnExitCommand(CurrentCommand);
            (CurrentCommand as IDisposable)?.Dispose();
            if (UnderCommands.Count > 0) {
                // Resumes the most recently paused command; for example, after pushing A and then
                // B, popping B resumes A.
                CurrentCommand = UnderCommands.Pop();
                CurrentCommand.Pause(false);
            } else {
                CurrentCommand = def; // null.
            }
        } while (false);

        EventStartCommand?.Invoke(this, EventArgs.Empty);
    }

    public virtual object SendMessage(string messageName, object param, bool sendAll = false)
    {
        // Paused commands get the message first, top of the stack first, and their return values
        // are dropped.
        if (sendAll) {
            foreach (var command in UnderCommands) {
                command.SendMessage(messageName, param);
            }
        }
        if (CurrentCommand == null) {
            return false;
        }

        return CurrentCommand.SendMessage(messageName, param);
    }

    protected override void Dispose(bool disposing)
    {
        // Exits and disposes every command still held before the component itself is disposed.
        this.ClearCommands();
        base.Dispose(disposing);
    }

    protected virtual bool OnStartCommand(IHostApplication command)
    {
        return true;
    }
    protected virtual void OnExitCommand(IHostApplication command)
    {
    }

    private bool StartProcess(IHostApplication command)
    {
        do
        {
            command.CommandManager = this;
            CurrentCommand = command;
        } while (false);

        do
        {
            // A false return stops before Start and before any event is raised, but CurrentCommand
            // has already been set to the new command.
            if (!OnStartCommand(command)) {
                return false;
            }

            CurrentCommand.Start();
        } while (false);

        if (EventEndProcess != null)
            EventEndProcess(this, EventArgs.Empty);
        if (EventStartCommand != null)
            EventStartCommand(this, EventArgs.Empty);
        return true;
    }
}
