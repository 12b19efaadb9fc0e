// Stand-in for the CAD program's main-thread dispatcher: callbacks run on the host's CAD thread between
// commands and while a command waits for input, higher priority first; application-idle ones only when no
// input line is waiting. Strings sent to execute come before the typed lines.
using System.Runtime.ExceptionServices;
using Prisarix.CadInterop;

namespace CadHost;

internal sealed class HostDispatcher : IPrisarixDispatcher
{
    private readonly object _sync = new();
    private readonly List<(PrisarixDispatcherPriority Priority, Action Callback)> _queue = new();
    private readonly Queue<string> _lines = new();
    private readonly Queue<string> _sent = new();
    private bool _inputEnded;

    public HostDispatcher() => ThreadId = Environment.CurrentManagedThreadId;

    public int ThreadId { get; }

    public void Execute(Action callback) => Execute(callback, PrisarixDispatcherPriority.Normal, CancellationToken.None);

    public void Execute(Action callback, PrisarixDispatcherPriority priority, CancellationToken cancellationToken)
    {
        ThrowIf.Argument.IsNull(callback);
        if (Environment.CurrentManagedThreadId == ThreadId)
        {
            cancellationToken.ThrowIfCancellationRequested();
            callback();
            return;
        }

        var done = new ManualResetEventSlim();
        Exception failure = null;
        Enqueue(priority, () =>
        {
            try
            {
                if (!cancellationToken.IsCancellationRequested)
                    callback();
            }
            catch (Exception e)
            {
                failure = e;
            }
            finally
            {
                done.Set();
            }
        });
        done.Wait(cancellationToken);
        if (failure != null)
            ExceptionDispatchInfo.Throw(failure);
    }

    public void Send(Action callback, PrisarixDispatcherPriority priority, CancellationToken cancellationToken)
    {
        ThrowIf.Argument.IsNull(callback);
        Enqueue(priority, () =>
        {
            if (!cancellationToken.IsCancellationRequested)
                callback();
        });
    }

    /// <summary>Hands a line of input to the CAD thread; <c>null</c> ends the input.</summary>
    public void PostLine(string line)
    {
        lock (_sync)
        {
            if (line == null)
                _inputEnded = true;
            else
                _lines.Enqueue(line);
            Monitor.PulseAll(_sync);
        }
    }

    /// <summary>Puts a line sent to execute into the command input, before the typed lines.</summary>
    public void PostSentLine(string line)
    {
        lock (_sync)
        {
            _sent.Enqueue(line);
            Monitor.PulseAll(_sync);
        }
    }

    /// <summary>How often the CAD is idle while it waits for a command line with nothing else to do.</summary>
    private static readonly TimeSpan IdleInterval = TimeSpan.FromMilliseconds(200);

    /// <summary>
    /// Runs the queued callbacks until a line of input comes; <c>null</c> when the input has ended.
    /// With <paramref name="idle" />, it runs that at a short interval while there is nothing else to do.
    /// </summary>
    public string WaitForLine(Action idle = null)
    {
        while (true)
        {
            Action callback;
            lock (_sync)
            {
                while (!HasCallbackToRun())
                {
                    if (_sent.Count > 0)
                        return _sent.Dequeue();
                    if (_lines.Count > 0)
                        return _lines.Dequeue();
                    if (_inputEnded)
                        return null;
                    if (!Monitor.Wait(_sync, idle == null ? Timeout.InfiniteTimeSpan : IdleInterval))
                        break;
                }

                callback = HasCallbackToRun() ? TakeFirst() : idle;
            }

            callback();
        }
    }

    /// <summary>Runs the callbacks that are queued now.</summary>
    public void RunPending()
    {
        while (true)
        {
            Action callback;
            lock (_sync)
            {
                if (_queue.Count == 0)
                    return;
                callback = TakeFirst();
            }

            callback();
        }
    }

    /// <summary>A callback runs before the waiting input unless it waits for the application to be idle.</summary>
    private bool HasCallbackToRun() =>
        _queue.Count > 0 && (_sent.Count == 0 && _lines.Count == 0 || _queue.Max(c => c.Priority) > PrisarixDispatcherPriority.ApplicationIdle);

    private void Enqueue(PrisarixDispatcherPriority priority, Action callback)
    {
        lock (_sync)
        {
            _queue.Add((priority, callback));
            Monitor.PulseAll(_sync);
        }
    }

    private Action TakeFirst()
    {
        var index = 0;
        for (var i = 1; i < _queue.Count; i++)
        {
            if (_queue[i].Priority > _queue[index].Priority)
                index = i;
        }

        var callback = _queue[index].Callback;
        _queue.RemoveAt(index);
        return callback;
    }
}
