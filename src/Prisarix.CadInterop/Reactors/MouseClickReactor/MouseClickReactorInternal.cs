/*
 * Holds at most one mouse click reactor, set by InitializeReactor and cleared by ResetReactor, and
 * forwards each mouse click to it inside a temporary CAD environment. Clicks that arrive while no
 * reactor is set are ignored.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Logging;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Reactors.MouseClickReactor;

using static Guard.ThrowIf;

/// <summary>Internal mouse click reactor</summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class MouseClickReactorInternal :
    Disposable, IMouseClickReactorRegistrator
{
    /// <summary>Mouse click reactor</summary>
    private IMouseClickReactor? _mouseClickReactor;

    /// <summary>Logger</summary>
    [NotNull]
    private readonly ILogger _logger;

    /// <summary>Cad environment internal provider</summary>
    [NotNull]
    private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

    /// <summary>Constructor</summary>
    public MouseClickReactorInternal(
        [NotNull] CadEnvironmentInternalProvider environmentInternalProvider,
        [NotNull] ILogger logger)
    {
        Argument.IsNull(environmentInternalProvider);
        Argument.IsNull(logger);
        _environmentInternalProvider = environmentInternalProvider;
        _logger = logger;
    }

    /// <summary>Initializes reactor</summary>
    public void InitializeReactor(
        [NotNull]
        IMouseClickReactor mouseClickReactor)
    {
        ThrowIfDisposed();
        Argument.IsNull(mouseClickReactor);
        // The precondition is on the slot being empty, so replacing a reactor takes ResetReactor
        // followed by InitializeReactor.
        Precondition.Failed(_mouseClickReactor == null, "Attempt to registrate multiple reactors");
        _mouseClickReactor = mouseClickReactor;
    }

    /// <summary>Resets reactor</summary>
    public void ResetReactor()
    {
        ThrowIfDisposed();
        // Resetting is checked against an occupied slot, so a reset without a prior registration
        // does not pass silently.
        Precondition.Failed(_mouseClickReactor != null, "No MouseClickReactor to unregistrate");
        _mouseClickReactor = null;
    }

    /// <summary>On mouse click</summary>
    internal void OnMouseClicked()
    {
        // With no reactor set, the click is dropped before any environment is created.
        if (_mouseClickReactor == null)
        {
            return;
        }

        // Exceptions from the reactor are not caught in this method; the using still disposes the
        // environment as they propagate to the caller.
        using var environment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
        _mouseClickReactor.OnMouseClicked(environment);
    }
}
