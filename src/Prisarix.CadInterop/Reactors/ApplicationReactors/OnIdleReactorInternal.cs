/*
 * Holds at most one idle reactor. Each OnIdle call first runs the actions queued on the
 * environment's idle executor. Then, if a reactor is set and its NeedToReact returns true, it
 * creates a CadEnvironment and calls the reactor's OnIdle. Exceptions from the reactor are not
 * caught in this class.
 */
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class OnIdleReactorInternal : Disposable, IOnIdleReactorRegistrator
{
    [NotNull]
    private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

    [NotNull]
    private readonly ILogger _logger;

    /// <summary>
    /// Null until InitializeReactor runs, and null again after ResetReactor.
    /// </summary>
    [CanBeNull]
    private IOnIdleReactor? _onIdleReactor;

    internal OnIdleReactorInternal(
        [NotNull] CadEnvironmentInternalProvider environmentInternalProvider,
        [NotNull] ILogger logger)
    {
        ThrowIf.Argument.IsNull(logger);
        ThrowIf.Argument.IsNull(environmentInternalProvider);

        _environmentInternalProvider = environmentInternalProvider;
        _logger = logger;
    }

    public void InitializeReactor(
        [NotNull] IOnIdleReactor onIdleReactor)
    {
        ThrowIfDisposed();
        ThrowIf.Argument.IsNull(onIdleReactor);
        // Setting a second reactor throws until ResetReactor clears the first, so replacing a
        // reactor takes a Reset followed by an Initialize.
        ThrowIf.Precondition.Failed(_onIdleReactor is null, "Attempt to registrate multiple OnIdleReactors");
        _onIdleReactor = onIdleReactor;
    }

    public void ResetReactor()
    {
        ThrowIfDisposed();
        // Throws when no reactor is set, so two Reset calls in a row fail on the second.
        ThrowIf.Precondition.Failed(_onIdleReactor is not null, "No OnIdleReactor to unregistrate");
        _onIdleReactor = null;
    }

    internal void OnIdle()
    {
        ThrowIfDisposed();

        // Queued actions run on every idle call, even when no reactor is set, and they run before
        // NeedToReact is asked.
        _environmentInternalProvider.CadEnvironment.OnIdleCadContextExecutor.InvokePendingActions();

        if (_onIdleReactor is null || !_onIdleReactor.NeedToReact())
            return;
        // The environment is built only when the reactor will actually be called, and it is
        // disposed right after that call.
        using var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
        _onIdleReactor.OnIdle(env);
    }
}
