/*
 * Reports client-code entry and exit, and waits for user input, to one optional observer held in a
 * volatile static field. Each method reads that field once into a local, so an entry and its
 * matching exit reach the same observer even if SetObserver runs in between. The scope structs
 * call the exit method on Dispose. Their default value, returned when no observer is set, does
 * nothing.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Diagnostics;

internal static class ClientCodeObservation
{
    [CanBeNull] private static volatile IClientCodeObserver _observer;

    public static void SetObserver([CanBeNull] IClientCodeObserver observer)
    {
        _observer = observer;
    }

    [CanBeNull]
    public static IClientCodeObserver NotifyClientCodeEntered()
    {
        var observer = _observer;
        observer?.ClientCodeEntered();
        return observer;
    }

    /// <summary>
    /// Pass the value returned by NotifyClientCodeEntered, so the exit goes to the same observer as
    /// the entry, including null.
    /// </summary>
    public static void NotifyClientCodeExited([CanBeNull] IClientCodeObserver observer)
    {
        observer?.ClientCodeExited();
    }

    public static ClientCodeScope EnterClientCode()
    {
        var observer = _observer;
        if (observer is null) return default;

        observer.ClientCodeEntered();
        return new ClientCodeScope(observer);
    }

    public static UserInputWaitScope WaitForUserInput()
    {
        var observer = _observer;
        if (observer is null) return default;

        observer.UserInputWaitStarted();
        return new UserInputWaitScope(observer);
    }
}

internal readonly struct ClientCodeScope : IDisposable
{
    [CanBeNull] private readonly IClientCodeObserver _observer;

    internal ClientCodeScope([NotNull] IClientCodeObserver observer)
    {
        _observer = observer;
    }

    public void Dispose()
    {
        _observer?.ClientCodeExited();
    }
}

internal readonly struct UserInputWaitScope : IDisposable
{
    [CanBeNull] private readonly IClientCodeObserver _observer;

    internal UserInputWaitScope([NotNull] IClientCodeObserver observer)
    {
        _observer = observer;
    }

    public void Dispose()
    {
        _observer?.UserInputWaitFinished();
    }
}
