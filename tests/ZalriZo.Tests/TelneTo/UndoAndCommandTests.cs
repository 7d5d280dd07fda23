/*
 * UndoManager runs IUndoableAction objects, keeping successful ones for undo and moving them
 * between undo and redo stacks, and raises HistoryChanged for each change. CommandStack runs
 * IHostApplication commands one at a time: pushing pauses the current command, popping exits it
 * and resumes the one below, and replacing exits the current one before starting the new one. The
 * stub commands log every call into a shared list, so the order can be checked.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace ZalriZo.Tests.TelneTo
{
    public class UndoManagerTests
    {
        class Counter : IUndoableAction
        {
            public int Value; public bool Runs = true;
            /// <summary>
            /// Invoke reports failure by returning false and leaves Value unchanged.
            /// </summary>
            public bool Invoke() { if (Runs) Value++; return Runs; }
            public void Undo() => Value--;
            public void Redo() => Value++;
        }

        [Fact]
        public void ExecuteUndoRedoClear_MoveActionsBetweenStacks_AndNotify()
        {
            var manager = new UndoManager();
            int changes = 0;
            manager.HistoryChanged += (s, e) => changes++;
            var action = new Counter();

            Assert.True(manager.Execute(action));
            Assert.Same(action, manager.Undo());
            Assert.Equal(0, action.Value);
            Assert.True(manager.CanRedo);
            Assert.Same(action, manager.Redo());
            Assert.Equal(1, action.Value);
            manager.Clear();
            Assert.False(manager.CanUndo);
            // Execute, Undo, Redo and Clear each raise HistoryChanged once, for four in total.
            Assert.Equal(4, changes);
        }

        [Fact]
        public void FailedAction_IsNotRecorded_AndNewActionDropsRedo()
        {
            var manager = new UndoManager();
            manager.Execute(new Counter());
            manager.Undo();
            Assert.False(manager.Execute(new Counter { Runs = false }));
            // A failed action is not recorded and keeps the redo stack.
            Assert.True(manager.CanRedo);
            manager.Execute(new Counter());
            Assert.False(manager.CanRedo);
            // Only the last action is on the undo stack: the first was undone and the failed one
            // was not recorded.
            Assert.Equal(1, manager.UndoCount);
            // Undo on an empty history returns null.
            Assert.Null(new UndoManager().Undo());
        }
    }

    public class CommandStackTests
    {
        class Command : IHostApplication
        {
            public readonly List<string> Log;
            public Command(string name, List<string> log) { Name = name; Log = log; }
            public string Name { get; set; }
            public bool IsRunning { get; set; }
            public bool IsPausing { get; set; }
            public CommandStack CommandManager { get; set; }
            public void Start() => Log.Add(Name + ".start");
            public void Pause(bool isPausing) => Log.Add(Name + (isPausing ? ".pause" : ".resume"));
            public void Exit() => Log.Add(Name + ".exit");
            public object SendMessage(string messageName, object param) { Log.Add(Name + "." + messageName); return Name; }
        }

        [Fact]
        public void PushPopReplace_PauseResumeAndExitCommands()
        {
            var log = new List<string>();
            var stack = new CommandStack();
            var a = new Command("a", log);
            var b = new Command("b", log);
            stack.PushCommand(a);
            stack.PushCommand(b);
            // Pushing a command gives it the stack as its CommandManager.
            Assert.Same(stack, b.CommandManager);
            Assert.Same(b, stack.CurrentCommand);
            // StackTop is the paused command under the current one.
            Assert.Same(a, stack.StackTop);
            stack.PopCommand();
            Assert.Same(a, stack.CurrentCommand);
            stack.ReplaceCommand(new Command("c", log));
            Assert.Null(stack.StackTop);
            // Push a starts it; push b pauses a and starts b; pop exits b and resumes a; replace
            // exits a and starts c, leaving StackTop null.
            Assert.Equal(new[] { "a.start", "a.pause", "b.start", "b.exit", "a.resume", "a.exit", "c.start" }, log);
        }

        [Fact]
        public void SendMessage_GoesToCurrent_AndToPausedOnlyWhenSendAll()
        {
            var log = new List<string>();
            var stack = new CommandStack();
            // With no command the result is boxed false, not null.
            Assert.Equal(false, stack.SendMessage("m", null));
            stack.PushCommand(new Command("a", log));
            stack.PushCommand(new Command("b", log));
            log.Clear();
            Assert.Equal("b", stack.SendMessage("m", null));
            Assert.Equal("b", stack.SendMessage("n", null, true));
            // With the send-all flag, the paused command a gets the message before the current
            // command b, and the result is b's.
            Assert.Equal(new[] { "b.m", "a.n", "b.n" }, log);
        }
    }
}
