using System.Collections.Concurrent;
using CadHost;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Context;
using Prisarix.CadInterop.Diagnostics;
using Prisarix.CadInterop.Exceptions;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Xunit;

namespace Prisarix.CadInterop.Tests;

/// <summary>Context executors, command line, unhandled exceptions, client-code observation and the window updater.</summary>
public sealed class CadContextTests
{
    /// <summary>Lines typed while the host runs: the host waits for each, as a CAD waits for its user.</summary>
    public sealed class TypedInput(params string[] lines) : TextReader
    {
        /// <summary>
        /// Lines are read first in, first out, and the lines given to the constructor are queued
        /// before the host reads any.
        /// </summary>
        private readonly BlockingCollection<string> _lines = new(new ConcurrentQueue<string>(lines));

        public void Type(string line) => _lines.Add(line);

        public void End() => _lines.CompleteAdding();

        /// <summary>
        /// Waits up to ten seconds for a line. It gives null on timeout, or at once when End has
        /// been called and the queue is empty: with TypedInput("WORK") and End(), the reads give
        /// "WORK" and then null, which a TextReader uses to mean end of input.
        /// </summary>
        public override string ReadLine() => _lines.TryTake(out var line, TimeSpan.FromSeconds(10)) ? line : null;
    }

    /// <summary>A plug-in with the commands a test gives it; it also serves as the client-code observer.</summary>
    public sealed class ContextPlugin(TypedInput input = null) : IClientCodeObserver
    {
        /// <summary>
        /// Written by the CAD thread, the executors' event handlers and worker threads, so every
        /// access takes a lock on this list.
        /// </summary>
        private readonly List<string> _log = new();
        /// <summary>
        /// Keys are the delegate instances returned by Named. The event handlers look names up
        /// here, so an action not made by Named would throw KeyNotFoundException when its event
        /// fires.
        /// </summary>
        private readonly ConcurrentDictionary<CadEnvironmentAction, string> _names = new();
        /// <summary>
        /// Set in Init, on the thread that calls the plug-in. Named compares against it to mark
        /// actions that ran elsewhere.
        /// </summary>
        private int _cadThread;

        /// <summary>
        /// Must be filled before the host runs, because Init registers these as commands only once.
        /// </summary>
        public readonly Dictionary<string, CadEnvironmentAction> Commands = new();
        public IDispatcherCadContextExecutor Dispatcher;
        public IOnIdleCadContextExecutor OnIdle;
        public ICadCommandLineManager CommandLine;
        public nint Window;
        public CadDatabaseId FirstDatabase;
        public bool CatchUnhandled;
        public Action AtUninit;

        /// <summary>
        /// Returns a copy taken under the lock, so an assertion sees a fixed array even if another
        /// thread still records.
        /// </summary>
        public string[] Log
        {
            get { lock (_log) return _log.ToArray(); }
        }

        public void Init(InitParameters parameters)
        {
            // "init" is recorded before anything else Init does, which is why every expected log
            // that has an init starts with it (unless the observer's "enter" comes first).
            Record("init");
            _cadThread = Environment.CurrentManagedThreadId;
            (Dispatcher, OnIdle, CommandLine, Window) = (parameters.DispatcherCadContextExecutor, parameters.OnIdleCadContextExecutor,
                parameters.CadCommandLineManager, parameters.CadWindowHandle);
            // Both executors get the same three handlers, so the log does not say which executor
            // reported an event.
            foreach (var executor in new ICadContextExecutor[] { Dispatcher, OnIdle })
            {
                executor.ActionDone += e => Record($"done {_names[e.Action]}");
                executor.ActionFailed += e => Record($"failed {_names[e.Action]}");
                executor.ActionCancelled += e => Record($"cancelled {_names[e.Action]}");
            }

            foreach (var (name, action) in Commands)
                parameters.CadEnvironment.CadCommandManager.AddCadCommand(new SessionCadCommand("T", name, "", SessionCadCommandType.Session, action));
            // The handler is added only when a test asks for it. Uninit removes it either way.
            if (CatchUnhandled)
                parameters.CadEnvironment.UnhandledException += OnUnhandled;
        }

        public void Uninit(UninitParameters parameters)
        {
            Record("uninit");
            parameters.CadEnvironment.UnhandledException -= OnUnhandled;
            // Runs after "uninit" is recorded, so a test can act at the point where the host is
            // shutting down.
            AtUninit?.Invoke();
        }

        private void OnUnhandled(object sender, CadUnhandledExceptionEventArgs e)
        {
            // The exception object is cast to Exception, so any other kind of object would throw
            // here.
            var message = ((Exception)e.ExceptionObject).Message;
            Record($"unhandled {message}");
            // The message decides the outcome: "handled broken" is marked handled, while "fatal in
            // a command" stays unhandled, and the host then reports it.
            e.IsHandled = message.StartsWith("handled");
        }

        public void Record(string entry)
        {
            lock (_log)
                _log.Add(entry);
        }

        /// <summary>An action that records its name (and whether it ran off the CAD thread), then does the body.</summary>
        public CadEnvironmentAction Named(string name, Action body = null)
        {
            // Each call makes a new delegate, so two actions with the same name still get separate
            // keys in _names.
            CadEnvironmentAction action = _ =>
            {
                Record(Environment.CurrentManagedThreadId == _cadThread ? name : $"{name} off the CAD thread");
                body?.Invoke();
            };
            // Registered before the action is returned, so the name is known before any executor
            // can run it and raise an event.
            _names[action] = name;
            return action;
        }

        /// <summary>Runs work on a thread of the plug-in's own, then ends the typed input.</summary>
        public Thread OnAnotherThread(Action work)
        {
            // Needs the input given to the constructor. A plug-in built without one gets a
            // NullReferenceException in the finally block.
            var thread = new Thread(() =>
            {
                try
                {
                    work();
                }
                catch (Exception e)
                {
                    // The failure is logged instead of escaping the thread, so a failing assertion
                    // or call shows up as a log entry that breaks the expected sequence.
                    Record($"thread failed: {e.Message}");
                }
                finally
                {
                    // Ending the input after the work lets the host read null and stop once the
                    // worker is done.
                    input.End();
                }
            });
            thread.Start();
            return thread;
        }

        public void ClientCodeEntered() => Record("enter");

        public void ClientCodeExited() => Record("exit");

        public void UserInputWaitStarted() => Record("wait");

        public void UserInputWaitFinished() => Record("waited");
    }

    [Fact]
    public void DispatcherExecutor_RunsActionsOfAnotherThreadOnTheCadThread()
    {
        var input = new TypedInput("WORK");
        var plugin = new ContextPlugin(input);
        // The command only starts the worker and returns. Both calls below are then made from off
        // the CAD thread.
        plugin.Commands["WORK"] = _ => plugin.OnAnotherThread(() =>
        {
            plugin.Dispatcher.Send(plugin.Named("sent"));
            plugin.Dispatcher.Execute(plugin.Named("executed"), CancellationToken.None);
            plugin.Record("returned");
        });

        Host.Run(null, input, plugin);

        // The log shows each call returning only after its action ran on the CAD thread and its
        // done event fired: "done sent" comes before "executed", and "returned" comes last.
        Assert.Equal(new[] { "init", "sent", "done sent", "executed", "done executed", "returned", "uninit" }, plugin.Log);
    }

    [Fact]
    public void DispatcherExecutor_ReportsTheNamedExceptionsAsFailed_AndOthersAsCancelledAndUnhandled()
    {
        var input = new TypedInput("WORK");
        var plugin = new ContextPlugin(input) { CatchUnhandled = true };
        plugin.Commands["WORK"] = _ => plugin.OnAnotherThread(() =>
        {
            // Each of these four exception types is expected to give only a failed event, with no
            // call to the unhandled-exception handler.
            plugin.Dispatcher.Execute(plugin.Named("read", () => throw new WasOpenForReadException()), CancellationToken.None);
            plugin.Dispatcher.Execute(plugin.Named("write", () => throw new WasOpenForWriteException()), CancellationToken.None);
            plugin.Dispatcher.Execute(plugin.Named("drawing", () => throw new InvalidDrawingException()), CancellationToken.None);
            plugin.Dispatcher.Execute(plugin.Named("switch", () => throw new DocumentSwitchDisabledException()), CancellationToken.None);
            // Any other exception is expected to give a cancelled event and then reach the
            // handler. Its "handled" prefix marks it handled, so "after" still runs.
            plugin.Dispatcher.Execute(plugin.Named("broken", () => throw new InvalidOperationException("handled broken")), CancellationToken.None);
            plugin.Dispatcher.Execute(plugin.Named("after"), CancellationToken.None);
        });

        Host.Run(null, input, plugin);

        Assert.Equal(new[]
        {
            "init", "read", "failed read", "write", "failed write", "drawing", "failed drawing", "switch", "failed switch",
            "broken", "cancelled broken", "unhandled handled broken", "after", "done after", "uninit",
        }, plugin.Log);
    }

    [Fact]
    public void DispatcherExecutor_CancelsOnACancelledToken_AndWhatIsPendingWhenTheHostCancelsAll()
    {
        var input = new TypedInput("WORK");
        var plugin = new ContextPlugin(input);
        // The token is already cancelled, so the action is expected never to run: the log shows
        // only "cancelled early".
        plugin.Commands["WORK"] = _ => plugin.OnAnotherThread(() =>
            plugin.Dispatcher.Execute(plugin.Named("early"), new CancellationToken(canceled: true)));
        plugin.AtUninit = () => plugin.Dispatcher.Send(plugin.Named("late"));

        Host.Run(null, input, plugin);

        // "late" is sent in Uninit, while the CAD thread no longer pumps: the host's end cancels it.
        Assert.Equal(new[] { "init", "cancelled early", "uninit", "cancelled late" }, plugin.Log);
    }

    [Fact]
    public void OnIdleExecutor_RunsSentAndExecutedActionsAtTheNextIdleCall_AndWhileTheHostWaitsForACommand()
    {
        var input = new TypedInput("IDLE");
        var plugin = new ContextPlugin(input);
        plugin.Commands["IDLE"] = _ =>
        {
            // Sent from within the command: the action is queued and is expected to run only at
            // the next idle, after "command ends".
            plugin.OnIdle.Send(plugin.Named("sent"));
            var worker = plugin.OnAnotherThread(() =>
            {
                plugin.OnIdle.Execute(plugin.Named("executed"), CancellationToken.None);
                plugin.Record("returned");
                // Past the idle after the command, the host waits for a command line: it is idle while it waits.
                plugin.Dispatcher.Execute(plugin.Named("dispatched"), CancellationToken.None);
                // Runs only because the host counts as idle while it waits for the next typed
                // line. Input ends only after this call returns.
                plugin.OnIdle.Execute(plugin.Named("while waiting"), CancellationToken.None);
            });
            // Waits until the worker is blocked in OnIdle.Execute before the command ends, so
            // "executed" is queued before the idle that follows. The assertion fails if this takes
            // more than five seconds.
            Assert.True(SpinWait.SpinUntil(() => worker.ThreadState.HasFlag(ThreadState.WaitSleepJoin), 5000));
            plugin.Record("command ends");
        };

        Host.Run(null, input, plugin);

        Assert.Equal(new[]
        {
            "init", "command ends", "sent", "done sent", "executed", "done executed", "returned",
            "dispatched", "done dispatched", "while waiting", "done while waiting", "uninit",
        }, plugin.Log);
    }

    [Fact]
    public void CommandLine_SendsStringsThatRunCommands_AndInterruptsTheDocumentOfADatabase()
    {
        var input = new TypedInput("SEND");
        var plugin = new ContextPlugin(input);
        // The sent string holds two command lines, NEW and WAIT, which are expected to run in that
        // order after SEND.
        plugin.Commands["SEND"] = _ =>
            plugin.Record($"can send {plugin.CommandLine.CanSendStringToExecute()}, sent {plugin.CommandLine.TrySendStringToExecute("NEW\nWAIT\n")}");
        plugin.Commands["NEW"] = env =>
        {
            // Saved before the new document is created, so it names the first document's database.
            plugin.FirstDatabase = env.DocManager.ActiveDocument().Database.Id;
            plugin.Record($"new {env.DocManager.AppContextNewDocument("").FileName}");
        };
        plugin.Commands["WAIT"] = env =>
        {
            plugin.OnAnotherThread(() =>
            {
                // Blocks the worker until the interrupt completes, so WHERE is typed only after
                // the prompt in WAIT has been interrupted.
                plugin.CommandLine.TryInterruptAsync(plugin.FirstDatabase).GetAwaiter().GetResult();
                input.Type("WHERE");
            });
            plugin.Record($"prompt {env.InputManager.TryGetText(out _)} in {env.DocManager.ActiveDocument().FileName}");
        };
        plugin.Commands["WHERE"] = env => plugin.Record($"active {env.DocManager.ActiveDocument().FileName}");

        Host.Run(null, input, plugin);

        // The prompt in WAIT gives False in Drawing1.dwg because of the interrupt, while WHERE
        // sees Drawing2.dwg, the document NEW created, as active.
        Assert.Equal(new[] { "init", "can send True, sent True", "new Drawing2.dwg", "prompt False in Drawing1.dwg", "active Drawing2.dwg", "uninit" },
            plugin.Log);
    }

    [Fact]
    public void UnhandledException_ReachesTheHandler_HandledTheHostGoesOn_NotHandledTheHostReportsIt()
    {
        var plugin = new ContextPlugin { CatchUnhandled = true };
        plugin.Commands["HANDLED"] = _ => throw new InvalidOperationException("handled in a command");
        plugin.Commands["FATAL"] = _ => throw new InvalidOperationException("fatal in a command");
        plugin.Commands["IDLE"] = _ => plugin.OnIdle.Send(plugin.Named("idle", () => throw new InvalidOperationException("fatal at idle")));
        plugin.Commands["AFTER"] = _ => plugin.Record("after");

        // Here the typed lines are a fixed string and the host's output is kept as lines. The
        // handler marks only messages that start with "handled" as handled.
        var output = Host.Lines(Host.Run("HANDLED\nFATAL\nIDLE\nAFTER\n", plugin));

        Assert.Equal(new[]
        {
            "init", "unhandled handled in a command", "unhandled fatal in a command",
            "idle", "cancelled idle", "unhandled fatal at idle", "after", "uninit",
        }, plugin.Log);
        // Assert.Single checks that only FATAL, which was left unhandled, produced a "Command ...
        // failed" line, and that HANDLED did not.
        Assert.Equal("Command FATAL failed: fatal in a command", Assert.Single(output, l => l.StartsWith("Command")));
        // An idle action that throws is cancelled, passed to the handler, and then reported by the
        // host, which still goes on to run AFTER.
        Assert.Contains("Idle failed: fatal at idle", output);
    }

    [Fact]
    public void ClientCodeObserver_HearsPluginCallsAndInputWaits()
    {
        var plugin = new ContextPlugin();
        plugin.Commands["ASK"] = env => plugin.Record($"ask {env.InputManager.TryGetText(out var text)} {text}");

        // The plug-in is also passed as the observer. "some text" is not a command: it is read as
        // the answer to ASK's prompt.
        Host.Run(plugin, "ASK\nsome text\n", plugin);

        // Each call into the plug-in (Init, the command, Uninit) falls between enter and exit. The
        // wait for text falls between wait and waited, inside the command.
        Assert.Equal(new[] { "enter", "init", "exit", "enter", "wait", "waited", "ask True some text", "exit", "enter", "uninit", "exit" },
            plugin.Log);
    }

    [Fact]
    public void WindowUpdater_UpdatesTheCadWindowThroughTheDispatcher()
    {
        var input = new TypedInput("PAINT");
        var plugin = new ContextPlugin(input);
        // A snapshot of the update count, so only updates made during this run make the worker's
        // wait succeed.
        var before = HostUser32.WindowUpdates();
        plugin.Commands["PAINT"] = _ => plugin.OnAnotherThread(() =>
            plugin.Record($"updated {SpinWait.SpinUntil(() => HostUser32.WindowUpdates() > before, 5000)}"));

        Host.Run(null, input, plugin);

        Assert.Contains("updated True", plugin.Log);
        // The update is expected to target the window handle given to the plug-in in Init.
        Assert.Equal(plugin.Window, HostUser32.LastUpdatedWindow());

        // Disposed on the CAD thread while an update waits for that thread, as a synchronous send does.
        var waiting = new WaitingDispatcher();
        var updater = new WindowUpdater(plugin.Window, waiting);
        // Sending is set only once the updater has called Send, so the Dispose below runs while
        // that send is blocked.
        Assert.True(waiting.Sending.Wait(5000));
        // WaitingDispatcher.Send returns only once its token is cancelled. Dispose can therefore
        // finish within five seconds only if it cancels that token or does not wait for the send.
        Assert.True(Task.Run(updater.Dispose).Wait(5000));
    }

    /// <summary>A CAD dispatcher whose Send waits until its thread has run the callback, which it never does here.</summary>
    private sealed class WaitingDispatcher : IPrisarixDispatcher
    {
        /// <summary>
        /// Set as Send starts, before it blocks.
        /// </summary>
        public readonly ManualResetEventSlim Sending = new();

        public int ThreadId => 0;

        /// <summary>
        /// Both Execute overloads throw, so the updater under test can only use Send with this
        /// dispatcher.
        /// </summary>
        public void Execute(Action callback) => throw new NotSupportedException();

        public void Execute(Action callback, PrisarixDispatcherPriority priority, CancellationToken cancellationToken) => throw new NotSupportedException();

        public void Send(Action callback, PrisarixDispatcherPriority priority, CancellationToken cancellationToken)
        {
            Sending.Set();
            // Blocks until the token is cancelled, then throws OperationCanceledException, as a
            // send abandoned by cancellation does.
            cancellationToken.WaitHandle.WaitOne();
            cancellationToken.ThrowIfCancellationRequested();
        }
    }
}
