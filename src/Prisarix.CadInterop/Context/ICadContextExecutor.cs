using System.Threading;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Context;

[PublicAPI]
public interface ICadContextExecutor
{
    /// <summary>
    /// Sends a request to execute the specified action within the CAD runtime context, maintaining the application's proper state and access. The action will be queued and executed according to the CAD environment’s execution model.
    /// </summary>
    /// <param name="action">The <see cref="CadEnvironmentAction"/> that needs to be executed within the CAD environment. Must not be null.</param>
    void Send([NotNull] CadEnvironmentAction action);

    /// <summary>
    /// Executes the specified action within the CAD runtime context, managing state and permissions as required, and supports cancellation through the provided token.
    /// </summary>
    /// <param name="action">The <see cref="CadEnvironmentAction"/> to execute, such as a custom delegate that can safely interact with the CAD application.</param>
    /// <param name="actionCancellationToken">A token used to signal the cancellation of the action's execution.</param>
    void Execute([NotNull] CadEnvironmentAction action, CancellationToken actionCancellationToken);

    // events
    [CanBeNull]
    event ActionDoneEventHandler ActionDone;

    [CanBeNull]
    event ActionFailedEventHandler ActionFailed;

    [CanBeNull]
    event ActionCancelledEventHandler ActionCancelled;
}

// incapsulated for internal assembly usage 
internal interface IDispatcherCadContextExecutorInternal : IDispatcherCadContextExecutor
{
    // actions
    [UsedImplicitly]
    void RunQueuePumping();

    [UsedImplicitly]
    void CancelAllActions();
}

// incapsulated for internal assembly usage 
internal interface IOnIdleCadContextExecutorInternal : IOnIdleCadContextExecutor
{
    // actions
    void InvokePendingActions();

    [UsedImplicitly]
    void CancelAllActions();
}
