/*
 * Keeps a list of quit reactors. On BeginQuit it creates one controller from the factory and
 * passes it to every reactor in registration order within one shared CadEnvironment. The
 * controller is disposed afterwards. Registration, removal and exception handling work the same
 * way as in the editor reactor class.
 */
using System.Collections.Immutable;
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class QuitReactorInternal : Disposable,
    IQuitReactorRegistrator
{
    [NotNull]
    private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

    [NotNull]
    private readonly IQuitReactorControllerFactory _quitReactorControllerFactory;

    [NotNull]
    private readonly ILogger _logger;

    /// <summary>
    /// Registrate and Unregistrate replace this array, so a BeginQuit already running keeps calling
    /// the reactors it started with. Duplicates are allowed.
    /// </summary>
    [ItemNotNull]
    private ImmutableArray<IQuitReactor> _quitReactors = ImmutableArray<IQuitReactor>.Empty;

    public QuitReactorInternal(
        [NotNull] CadEnvironmentInternalProvider environmentInternalProvider,
        [NotNull] IQuitReactorControllerFactory quitReactorControllerFactory,
        [NotNull] ILogger logger)
    {
        ThrowIf.Argument.IsNull(environmentInternalProvider);
        ThrowIf.Argument.IsNull(quitReactorControllerFactory);
        ThrowIf.Argument.IsNull(logger);

        _environmentInternalProvider = environmentInternalProvider;
        _quitReactorControllerFactory = quitReactorControllerFactory;
        _logger = logger;
    }

    public void Registrate(IQuitReactor quitReactor)
    {
        ThrowIf.Argument.IsNull(quitReactor);
        ThrowIfDisposed();

        _quitReactors = _quitReactors.Add(quitReactor);
    }

    /// <summary>
    /// Throws ArgumentException when the reactor is not registered. Otherwise only the first equal
    /// entry is removed.
    /// </summary>
    public void Unregistrate(IQuitReactor quitReactor)
    {
        ThrowIf.Argument.IsNull(quitReactor);
        ThrowIfDisposed();

        if (!_quitReactors.Contains(quitReactor))
            throw new ArgumentException("Inner collection has no current reactor");
        _quitReactors = _quitReactors.Remove(quitReactor);
    }

    protected override void FreeManagedResources()
    {
        _quitReactors = _quitReactors.Clear();
    }

    internal void BeginQuit()
    {
        ThrowIfDisposed();

        // With no reactors, no controller is created.
        if (_quitReactors.IsEmpty)
            return;

        try
        {
            // One controller is shared by all reactors. It is disposed when the try block ends,
            // which also happens when a reactor's exception is rethrown.
            using var controller = _quitReactorControllerFactory.Create();

            // The lambda discards the environment, so reactors receive only the controller.
            InvokeReactors(
                (_, r, data) => r?.BeginQuit(data),
                controller);
        }
        catch (Exception e)
        {
            if (!CadApplication.OnUnhandledException(this, e))
                throw;
        }
    }

    /// <summary>
    /// Builds a CadEnvironment even though the only caller's lambda does not use it. A reactor's
    /// exception goes to OnUnhandledException and is rethrown only when that call returns false.
    /// </summary>
    private void InvokeReactors<TData>(
        [NotNull] CadEnvironmentAction<IQuitReactor, TData> action,
        TData data)
    {
        using var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
        foreach (var reactor in _quitReactors)
        {
            try
            {
                action.Invoke(env, reactor, data);
            }
            catch (Exception e)
            {
                if (!CadApplication.OnUnhandledException(this, e))
                    throw;
            }
        }
    }
}
