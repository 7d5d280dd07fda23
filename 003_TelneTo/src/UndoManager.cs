using System;
using System.Collections.Generic;
using System.ComponentModel;

/// <summary>
/// Keeps two stacks: actions that can be undone and actions that can be redone. HistoryChanged is
/// raised after every change to either stack.
/// </summary>
public class UndoManager:Component
{
    public event EventHandler HistoryChanged;
    readonly Stack<IUndoableAction> undo = new Stack<IUndoableAction>();
    readonly Stack<IUndoableAction> redo = new Stack<IUndoableAction>();

    #region Properties

    /// <summary>
    /// Get number of actions in undo stack
    /// </summary>
    public int UndoCount
    {
        get { return undo.Count; }
    }

    /// <summary>
    /// Check if undo stack has any item
    /// </summary>
    public bool CanUndo
    {
        get { return undo.Count > 0; }
    }

    /// <summary>
    /// Check if redo stack has any item
    /// </summary>
    public bool CanRedo
    {
        get { return redo.Count > 0; }
    }

    #endregion

    #region Execute/Undo/Redo

    public bool Execute(IUndoableAction cmd)
    {
        // A failed Invoke leaves both stacks and the redo history unchanged.
        if (cmd.Invoke())
        {
            // On successful execution,
            // add to undo stack and
            // clear redo stack
            undo.Push(cmd);
            // A new action makes the redone branch invalid, so redo is discarded.
            redo.Clear();

            // Notify
            var handler = HistoryChanged;
            if (handler != null) handler(this, EventArgs.Empty);

            return true;
        }
        return false;
    }

    public IUndoableAction Undo()
    {
        // Returns null when there is nothing to undo.
        if (this.CanUndo)
        {
            // Pop from undo stack
            var action = undo.Pop();

            // Perform undo and
            // push to redo stack
            action.Undo();
            redo.Push(action);

            // Notify
            var handler = HistoryChanged;
            if (handler != null) handler(this, EventArgs.Empty);

            return action;
        }
        return null;
    }

    public IUndoableAction Redo()
    {
        // Returns null when there is nothing to redo.
        if (this.CanRedo)
        {
            // Pop from redo stack
            var action = redo.Pop();

            // Perform redo and
            // push to undo stack
            action.Redo();
            undo.Push(action);

            // Notify
            var handler = HistoryChanged;
            if (handler != null) handler(this, EventArgs.Empty);

            return action;
        }
        return null;
    }

    #endregion

    #region Clear
    public void Clear()
    {
        this.undo.Clear();
        this.redo.Clear();

        if (HistoryChanged != null)
            HistoryChanged(this, EventArgs.Empty);
    }
    #endregion

}
