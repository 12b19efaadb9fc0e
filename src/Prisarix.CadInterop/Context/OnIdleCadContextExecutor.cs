/*
 * Queues CAD actions until InvokePendingActions is called, then runs them in order on the calling
 * thread and reports each outcome through ActionDone, ActionFailed or ActionCancelled. Each queued
 * action is wrapped in a CancellableAction whose state leaves Pending only once, to either
 * InProgress or Cancelled. Execute blocks on a ManualResetEvent that is set when the action
 * finishes or is cancelled, while Send returns at once. Cancellation comes from the shared
 * all-actions token and, for Execute, also from the caller's token. It takes effect when the token
 * fires, not when the queue is next drained.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Diagnostics;
using Prisarix.CadInterop.Exceptions;
using Prisarix.CadInterop.Logging;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Scaffolding;
using System.Collections.Concurrent;
using System.Threading;

namespace Prisarix.CadInterop.Context 
{
    /// <summary>
    /// Исполнитель контекста Cad "при простое", который выполняет действия только тогда, когда простаивает программа CAD.
    /// </summary>
    [UsedImplicitly]
    internal sealed class OnIdleCadContextExecutor : Disposable, IOnIdleCadContextExecutorInternal
    {
        /// <summary>
        /// Pending must stay the zero value, because a new CancellableAction starts with _state at
        /// its default of 0.
        /// </summary>
        private enum ActionState
        {
            Pending, Cancelled, Finished, InProgress
        }

        /// <summary>
        /// One queued action with its own state. The waiter is null for Send and is set at most
        /// once, on finish or on cancel.
        /// </summary>
        private sealed class CancellableAction
        {
            [CanBeNull]
            private readonly ManualResetEvent? _waiter;

            private readonly CancellationTokenRegistration _registration;
            private int _state;

            public CancellableAction
            (
                [NotNull] CadEnvironmentAction action,
                CancellationToken cancellationToken,
                [CanBeNull] ManualResetEvent? waiter
            )
            {
                Guard.ThrowIf.Argument.IsNull(action, nameof(action));

                Action = action;
                _waiter = waiter;
                // If the token is already cancelled, Register runs TryCancel immediately, so the
                // action is Cancelled before it is even queued.
                _registration = cancellationToken.Register(TryCancel);
            }

            [NotNull]
            public CadEnvironmentAction Action { get; }

            public bool TryStartInvoke()
            {
                // Disposing the registration first stops later cancellation callbacks. The
                // compare-exchange then settles the race with a cancel that already ran and
                // returns false if the action was cancelled.
                _registration.Dispose();
                return TrySwitchState(ActionState.Pending, ActionState.InProgress);
            }

            public bool TryFinishInvoke()
            {
                if (!TrySwitchState(ActionState.InProgress, ActionState.Finished))
                {
                    return false;
                }

                // Releases an Execute caller only once the state has reached Finished.
                _waiter?.Set();
                return true;
            }

            private void TryCancel()
            {
                // Succeeds only from Pending. A cancelled action stays queued and is skipped
                // without any event when dequeued.
                if (TrySwitchState(ActionState.Pending, ActionState.Cancelled))
                {
                    _waiter?.Set();
                }
            }

            private bool TrySwitchState(ActionState currentState, ActionState nextState)
            {
                return Interlocked.CompareExchange(ref _state, (int)nextState, (int)currentState) == (int)currentState;
            }
        }

        /// <summary>
        /// Thread on which Execute runs actions inline instead of queuing them.
        /// </summary>
        private readonly int _cadThreadId;

        [NotNull]
        private readonly CancellationTokenSource _allActionsCancellationTokenSource = new CancellationTokenSource();

        [NotNull]
        private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

        [NotNull]
        private readonly ConcurrentQueue<CancellableAction> _pendingActions = new ConcurrentQueue<CancellableAction>();

        [NotNull]
        private readonly ILogger _logger;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="OnIdleCadContextExecutor" />.
        /// </summary>
        /// <param name="cadThreadId">Идентификатор потока CAD.</param>
        /// <param name="environmentInternalProvider">Провайдер окружения CAD.</param>
        /// <param name="logger">Текущий подключенный логгер.</param>
        internal OnIdleCadContextExecutor
        (
            int cadThreadId,
            [NotNull] CadEnvironmentInternalProvider environmentInternalProvider,
            [NotNull] ILogger logger
        )
        {
            Guard.ThrowIf.Argument.IsNull(environmentInternalProvider, nameof(environmentInternalProvider));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _cadThreadId = cadThreadId;
            _environmentInternalProvider = environmentInternalProvider;
            _logger = logger;
        }

        /// <inheritdoc />
        public void Send(CadEnvironmentAction action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));
            ThrowIfDisposed();

            // Bound only to the shared token and given no waiter. The action waits in the queue
            // until InvokePendingActions runs, even when sent from the CAD thread.
            CancellableAction cancellableAction = new CancellableAction(action, _allActionsCancellationTokenSource.Token, waiter: null);
            _pendingActions.Enqueue(cancellableAction);
        }

        /// <inheritdoc />
        public void Execute(CadEnvironmentAction action, CancellationToken actionCancellationToken)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));
            ThrowIfDisposed();

            // On the CAD thread, waiting would block the thread that must drain the queue. The
            // action therefore runs inline, after a check that the thread is in CAD context.
            if (Thread.CurrentThread.ManagedThreadId == _cadThreadId)
            {
                Guard.ThrowIf.Precondition.Failed(_environmentInternalProvider.CadEnvironment.CadContextMonitor.IsCadContext, "isCadContext");
                InvokeAction(action);
                return;
            }

            using CancellationTokenSource cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(_allActionsCancellationTokenSource.Token, actionCancellationToken);
            using ManualResetEvent waiter = new ManualResetEvent(initialState: false);
            CancellableAction cancellableAction = new CancellableAction(action, cancellationTokenSource.Token, waiter);
            _pendingActions.Enqueue(cancellableAction);
            // Returns once the action finishes or either token cancels it. The waiter and the
            // linked source are disposed only after that.
            waiter.WaitOne();
        }

        /// <inheritdoc />
        public event ActionDoneEventHandler? ActionDone;

        /// <inheritdoc />
        public event ActionFailedEventHandler? ActionFailed;

        /// <inheritdoc />
        public event ActionCancelledEventHandler? ActionCancelled;

        /// <inheritdoc />
        public void InvokePendingActions()
        {
            ThrowIfDisposed();

            // Drains the whole queue with no time limit and stops early only after
            // CancelAllActions. Any actions left then stay in the queue.
            while (!_allActionsCancellationTokenSource.IsCancellationRequested && _pendingActions.TryDequeue(out CancellableAction? cancellable))
            {
                // Returns false for actions cancelled while queued, which are dropped here.
                if (cancellable.TryStartInvoke())
                {
                    try
                    {
                        InvokeAction(cancellable.Action);
                    }
                    finally
                    {
                        // Runs even when InvokeAction rethrows, so an Execute caller is still
                        // released. The state can only be InProgress here, which the postcondition
                        // enforces.
                        Guard.ThrowIf.Postcondition.Failed(cancellable.TryFinishInvoke(), "invokeFinished");
                    }
                }
            }
        }

        /// <inheritdoc />
        public void CancelAllActions()
        {
            ThrowIfDisposed();
            // Fires every registration on the shared token. This cancels all actions still Pending
            // and releases their Execute callers, while actions already InProgress run to the end.
            _allActionsCancellationTokenSource.Cancel();
        }

        /// <inheritdoc />
        protected override void FreeManagedResources()
        {
            _allActionsCancellationTokenSource.Dispose();
        }

        private void InvokeAction(CadEnvironmentAction action)
        {
            // Covers actions dequeued just before CancelAllActions and inline Execute calls made
            // after it.
            if (_allActionsCancellationTokenSource.IsCancellationRequested)
            {
                NotifyActionCancelled(action);
                return;
            }

            try
            {
                InvokeActionAndNotify(action);
            }
            catch (Exception e)
            {
                // Unexpected exceptions, including ones from event handlers, are reported as
                // cancelled and passed to CadApplication.OnUnhandledException. They are rethrown
                // when that call returns false.
                NotifyActionCancelled(action);
                if (!CadApplication.OnUnhandledException(this, e))
                {
                    throw;
                }
            }
        }

        private void NotifyActionCancelled(CadEnvironmentAction action)
        {
            ActionCancelled?.Invoke(new ActionCancelledEventArgs(action));
        }

        private void InvokeActionAndNotify(CadEnvironmentAction action)
        {
            // The ActionDone and ActionFailed handlers also run inside the client-code scope.
            using (ClientCodeObservation.EnterClientCode())
            {
                if (TryInvokeAction(action))
                {
                    ActionDone?.Invoke(new ActionDoneEventArgs(action));
                }
                else
                {
                    ActionFailed?.Invoke(new ActionFailedEventArgs(action));
                }
            }
        }

        private bool TryInvokeAction(CadEnvironmentAction action)
        {
            using CadEnvironment environment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, isCadContext: true);

            // Each call gets its own CAD-context environment, disposed after the action. The four
            // listed exception types return false and raise ActionFailed instead of propagating.
            try
            {
                action(environment);
                return true;
            }
            catch (WasOpenForReadException)
            {
                return false;
            }
            catch (WasOpenForWriteException)
            {
                return false;
            }
            catch (InvalidDrawingException)
            {
                return false;
            }
            catch (DocumentSwitchDisabledException)
            {
                return false;
            }
        }
    }
}
