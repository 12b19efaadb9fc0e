using JetBrains.Annotations;
using Prisarix.CadInterop.Reactors.ViewReactor;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Services;

/// <summary>
/// Registers and unregisters view reactors that receive view events.
/// </summary>
[PublicAPI]
public readonly ref struct ViewReactorManager
{
    [NotNull]
    private readonly IViewReactorManager _viewReactorManager;

    /// <summary>
    /// Null is rejected once here, so the forwarding methods below need no check of their own for
    /// the wrapped manager.
    /// </summary>
    internal ViewReactorManager([NotNull] IViewReactorManager viewReactorManager)
    {
        Guard.ThrowIf.Argument.IsNull(viewReactorManager);
        _viewReactorManager = viewReactorManager;
    }

    /// <summary>
    /// Adds a new view reactor to receive view events.
    /// </summary>
    public void AddViewReactor([NotNull] IViewReactor reactor)
    {
        _viewReactorManager.AddViewReactor(reactor);
    }

    /// <summary>
    /// Removes a previously registered view reactor.
    /// </summary>
    public void RemoveViewReactor([NotNull] IViewReactor reactor)
    {
        _viewReactorManager.RemoveViewReactor(reactor);
    }

    /// <summary>
    /// Does nothing; the wrapped manager is not disposed, so registered reactors stay registered
    /// after this struct goes out of scope.
    /// </summary>
    internal void Dispose()
    {
    }
}
