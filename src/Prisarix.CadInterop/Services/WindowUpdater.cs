/*
 * Once a second, a thread-pool timer asks the dispatcher to run the native UpdateWindow call on
 * the given window handle at ApplicationIdle priority, waiting in Send. Disposal stops the timer
 * and cancels any Send still waiting. It then waits until the timer signals that its callbacks are
 * done, and only after that disposes the cancellation source.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Services;

[UsedImplicitly]
internal sealed class WindowUpdater : Disposable
{
    private static readonly TimeSpan UpdatePeriod = TimeSpan.FromSeconds(1);

    [NotNull]
    private readonly Action _updateWindowCallback;

    [NotNull]
    private readonly IPrisarixDispatcher _dispatcher;

    [NotNull]
    private readonly System.Threading.Timer _updateTimer;

    [NotNull]
    private readonly CancellationTokenSource _updateCancellation = new();

    internal WindowUpdater(IntPtr windowHandle, [NotNull] IPrisarixDispatcher dispatcher)
    {
        Guard.ThrowIf.Argument.IsIntPtrZero(windowHandle);
        Guard.ThrowIf.Argument.IsNull(dispatcher);

        _dispatcher = dispatcher;

        _updateWindowCallback = () => UpdateWindow(windowHandle);
        // Due time and period are both UpdatePeriod, so the first repaint request comes one second
        // after construction, not immediately.
        _updateTimer = new System.Threading.Timer(UpdateMainWindow, null, UpdatePeriod, UpdatePeriod);
    }

    protected override void FreeManagedResources()
    {
        using var timerDisposedAtFirstTime = new ManualResetEvent(false);

        // The event passed to Timer.Dispose is signalled once all callbacks already queued have
        // completed. The guard checks the bool result.
        Guard.ThrowIf.Precondition.Failed(_updateTimer.Dispose(timerDisposedAtFirstTime), "timerDisposedAtFirstTime");

        // a callback waiting for this (dispatcher) thread stops waiting, else the wait below never ends
        _updateCancellation.Cancel();
        timerDisposedAtFirstTime.WaitOne();
        // The source is disposed only after WaitOne, so no callback can still be reading its
        // token.
        _updateCancellation.Dispose();
    }

    private void UpdateMainWindow(object? state)
    {
        try
        {
            // Cancellation from FreeManagedResources arrives here as OperationCanceledException
            // and is ignored, so the timer thread returns quietly.
            _dispatcher.Send(_updateWindowCallback, PrisarixDispatcherPriority.ApplicationIdle, _updateCancellation.Token);
        }
        catch (OperationCanceledException)
        {
        }
    }

    [DllImport("User32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool UpdateWindow(IntPtr hWnd);
}
