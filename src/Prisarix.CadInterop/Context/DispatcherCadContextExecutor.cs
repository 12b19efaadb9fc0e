/*
 * Runs CAD actions on the thread of an IPrisarixDispatcher by passing them through a queue that a
 * dedicated background thread pumps. Send and Execute wrap each action in a work item whose
 * Pending state can be claimed only once: by TryStart when the item is run or drained, or by
 * TryCancel when a token fires, so running and cancelling exclude each other. The pump thread
 * sleeps on an event while the queue is empty. Otherwise it posts ProcessBatchOfWorkItems to the
 * dispatcher, which runs items for up to 100 ms per batch. RunQueuePumping must be called to start
 * the pump, and cancelling the shared token source stops it.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Diagnostics;
using Prisarix.CadInterop.Exceptions;
using Prisarix.CadInterop.Logging;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Scaffolding;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace Prisarix.CadInterop.Context
{
    /// <summary>
    /// Исполнитель контекста CAD, который выполняет запланированные действия с помощью <see cref="IPrisarixDispatcher" />.
    /// </summary>
    [UsedImplicitly]
    internal sealed class DispatcherCadContextExecutor : Disposable, IDispatcherCadContextExecutorInternal
    {
        private const string WorkingThreadName = $"{nameof(DispatcherCadContextExecutor)}.QueuePump";

        /// <summary>
        /// Upper bound for one dispatcher batch. It is checked before each item, so a batch can
        /// overrun by the length of its last action.
        /// </summary>
        private static readonly TimeSpan BatchingTimeLimit = TimeSpan.FromMilliseconds(value: 100);

        [NotNull]
        private readonly CancellationTokenSource _allActionsCancellationTokenSource = new CancellationTokenSource();

        [NotNull]
        private readonly IPrisarixDispatcher _dispatcher;

        [NotNull]
        private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

        [NotNull]
        private readonly ILogger _logger;

        [NotNull]
        private readonly ConcurrentQueue<CadContextExecutorWorkItem> _pendingWorkItems = new ConcurrentQueue<CadContextExecutorWorkItem>();

        /// <summary>
        /// Auto-reset wake-up for the pump thread. A Set with no waiter stays signalled, so an item
        /// enqueued just before WaitOne is not missed.
        /// </summary>
        [NotNull]
        private readonly AutoResetEvent _newWorkItemEvent = new AutoResetEvent(initialState: false);

        /// <summary>
        /// Restarted at the start of each ProcessBatchOfWorkItems call to time that batch.
        /// </summary>
        [NotNull]
        private readonly Stopwatch _batchStopwatch = new Stopwatch();

        [NotNull]
        private readonly Thread _workingThread;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DispatcherCadContextExecutor" />.
        /// </summary>
        /// <param name="dispatcher">Диспетчер.</param>
        /// <param name="environmentInternalProvider">Провайдер окружения CAD.</param>
        /// <param name="logger">Текущий подключенный логгер.</param>
        public DispatcherCadContextExecutor
        (
            [NotNull] IPrisarixDispatcher dispatcher,
            [NotNull] CadEnvironmentInternalProvider environmentInternalProvider,
            [NotNull] ILogger logger
        )
        {
            Guard.ThrowIf.Argument.IsNull(dispatcher, nameof(dispatcher));

            Guard.ThrowIf.Argument.IsNull(environmentInternalProvider, nameof(environmentInternalProvider));

            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _dispatcher = dispatcher;
            _environmentInternalProvider = environmentInternalProvider;
            _logger = logger;
            // Background thread, so it does not keep the process alive. It is created here but
            // started only by RunQueuePumping.
            _workingThread = new Thread(ScheduleQueuePumpingInLoop)
            {
                Name = WorkingThreadName,
                IsBackground = true
            };
        }

        /// <inheritdoc />
        public void Send(CadEnvironmentAction action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));
            ThrowIfDisposed();

            // After shutdown the action is reported as cancelled without being queued.
            if (_allActionsCancellationTokenSource.IsCancellationRequested)
            {
                NotifyActionCancelled(action);
                return;
            }

            NotAwaitableCadContextExecutorWorkItem workItem = NotAwaitableCadContextExecutorWorkItem.Create(action);
            EnqueueWorkItem(workItem);
            // Re-check after enqueueing: shutdown may have happened between the first check and
            // the enqueue, and the pump may then never run the item. TryCancel fails if the pump
            // or the drain has already claimed the item, so it is not reported twice.
            if (_allActionsCancellationTokenSource.IsCancellationRequested && workItem.TryCancel())
            {
                NotifyActionCancelled(action);
            }
        }

        /// <inheritdoc />
        public void Execute(CadEnvironmentAction action, CancellationToken actionCancellationToken)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));
            ThrowIfDisposed();

            if (_allActionsCancellationTokenSource.IsCancellationRequested)
            {
                NotifyActionCancelled(action);
                return;
            }

            // On the dispatcher thread the action runs inline. Queuing it and blocking in Wait
            // would block the very thread that has to run the queue.
            if (Thread.CurrentThread.ManagedThreadId == _dispatcher.ThreadId)
            {
                InvokeAction(action);
                return;
            }

            // The item is tied to a token that fires on either the caller's token or shutdown. If
            // that token is already cancelled, Register runs TryCancel at once, so Wait returns
            // immediately and TryStart later skips the queued item.
            AwaitableCadContextExecutorWorkItem workItem = AwaitableCadContextExecutorWorkItem.Create(action);

            using CancellationTokenSource cancellationTokenSource = LinkWithAllActionsToken(actionCancellationToken);
            using CancellationTokenRegistration _ = RegisterWorkItemCancellation(cancellationTokenSource.Token, workItem);

            EnqueueWorkItem(workItem);
            // Blocks until the pump completes the item or a token cancels it. The registration and
            // linked source are disposed only after this returns, so cancellation can release the
            // wait at any point before the item starts.
            workItem.Wait();

            // A cancelled item never reaches InvokeAction, so the cancellation is reported here on
            // the caller thread.
            if (workItem.IsCancelled)
            {
                NotifyActionCancelled(action);
            }
        }

        /// <inheritdoc />
        public event ActionDoneEventHandler? ActionDone;

        /// <inheritdoc />
        public event ActionFailedEventHandler? ActionFailed;

        /// <inheritdoc />
        public event ActionCancelledEventHandler? ActionCancelled;

        /// <summary>
        /// Запускает перекачку очереди.
        /// </summary>
        [UsedImplicitly]
        public void RunQueuePumping()
        {
            // Thread.Start may be called only once; a second call throws ThreadStateException.
            _workingThread.Start();
        }

        /// <inheritdoc />
        [UsedImplicitly]
        public void CancelAllActions()
        {
            ThrowIfDisposed();
            // After this the pump loop exits and no batch dequeues further items. Waiting Execute
            // callers are released by their linked registrations, while items queued by Send stay
            // queued until disposal drains them.
            ShutDown();
        }

        /// <inheritdoc />
        protected override void FreeManagedResources()
        {
            ShutDown();
            // Join is valid only on a started thread. The Unstarted flag is cleared once
            // RunQueuePumping has run.
            if ((_workingThread.ThreadState & System.Threading.ThreadState.Unstarted) is 0)
            {
                _workingThread.Join();
            }

            // Runs after Join, when the pump thread no longer posts batches. Items already
            // cancelled fail TryStart and are not reported again.
            DrainPendingWorkItemsAsCancelled();
            _allActionsCancellationTokenSource.Dispose();
            _newWorkItemEvent.Dispose();
        }

        /// <summary>
        /// Отправляет сигнал об отключении и пробуждает работающий поток.
        /// </summary>
        private void ShutDown()
        {
            // Cancel first, then Set: the woken pump re-checks the token at the top of its loop
            // and exits instead of waiting again.
            _allActionsCancellationTokenSource.Cancel();
            _newWorkItemEvent.Set();
        }

        /// <summary>
        /// Добавляет элемент работы в очередь и уведомляет рабочий поток.
        /// </summary>
        /// <param name="workItem">Элемент работы.</param>
        private void EnqueueWorkItem([NotNull] CadContextExecutorWorkItem workItem)
        {
            // The item is enqueued before Set, so the woken pump finds it. If the executor was
            // disposed in the meantime, Set throws and the exception is ignored, leaving the item
            // in the queue.
            _pendingWorkItems.Enqueue(workItem);
            try
            {
                _newWorkItemEvent.Set();
            }
            catch (ObjectDisposedException)
            {
                //executor was disposed
            }
        }

        /// <summary>
        /// Циклически перекачивает очередь.
        /// </summary>
        private void ScheduleQueuePumpingInLoop()
        {
            var cancellationToken = _allActionsCancellationTokenSource.Token;

            // The loop re-checks shutdown each time it wakes or a batch returns.
            while (!cancellationToken.IsCancellationRequested)
            {
                if (_pendingWorkItems.IsEmpty)
                {
                    _newWorkItemEvent.WaitOne();
                }
                else
                {
                    try
                    {
                        // A batch that stops early on the time limit or an open menu leaves items
                        // queued, so the loop posts another batch at once. An
                        // OperationCanceledException from a cancelled dispatch is swallowed, and
                        // the loop condition then ends the loop.
                        _dispatcher.Execute(ProcessBatchOfWorkItems, PrisarixDispatcherPriority.Normal, cancellationToken);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Выполняет все работы в очереди, пока не закончатся работы или не будет выполняться ограничение по времени.
        /// </summary>
        private void ProcessBatchOfWorkItems()
        {
            _batchStopwatch.Restart();
            // CanProcessNext is evaluated before TryDequeue, so an item is removed only when it
            // will be processed. Example: with 30 ms actions, elapsed time is 0, 30, 60 and 90 ms
            // before the first four, so four run and the batch stops at 120 ms.
            while (CanProcessNext() && _pendingWorkItems.TryDequeue(out CadContextExecutorWorkItem? workItem))
            {
                ProcessWorkItem(workItem);
            }

            _batchStopwatch.Stop();
        }

        /// <summary>
        /// Возвращает признак, может ли исполнитель продолжить выполнение действий.
        /// </summary>
        private bool CanProcessNext()
        {
            if (_batchStopwatch.Elapsed >= BatchingTimeLimit)
            {
                return false;
            }

            if (_allActionsCancellationTokenSource.IsCancellationRequested)
            {
                return false;
            }

            // Evaluated on the thread running the batch. While a menu is open there, the remaining
            // actions wait for a later batch.
            if (MenuTracker.IsAnyMenuActive())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Отменяет выполнение всех ожидающих работ.
        /// </summary>
        private void DrainPendingWorkItemsAsCancelled()
        {
            // TryStart, not TryCancel, claims each remaining Pending item so the cancellation is
            // reported here. Items already cancelled or run fail the claim and are skipped.
            while (_pendingWorkItems.TryDequeue(out CadContextExecutorWorkItem? workItem))
            {
                if (workItem.TryStart(out CadEnvironmentAction? action))
                {
                    NotifyActionCancelled(action);
                }
            }
        }

        /// <summary>
        /// Вызывает выполнение элемента работы.
        /// </summary>
        private void ProcessWorkItem([NotNull] CadContextExecutorWorkItem workItem)
        {
            // Items cancelled while queued fail here and are dropped without a second
            // notification.
            if (!workItem.TryStart(out CadEnvironmentAction? action))
            {
                return;
            }

            // Exceptions rethrown by InvokeAction are swallowed here, so one failing action does
            // not end the batch.
            try
            {
                InvokeAction(action);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Moves Running to Finished and, for an awaitable item, releases the caller's
                // Wait, even when the action threw.
                workItem.Complete();
            }
        }

        /// <summary>
        /// Выполняет действие и уведомляет о исходе.
        /// </summary>
        private void InvokeAction(CadEnvironmentAction action)
        {
            // Re-checked because shutdown may have happened after the item was queued.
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
                // Any exception that TryInvokeAction does not turn into a failure, including one
                // from an event handler, is reported as a cancellation and passed to
                // CadApplication.OnUnhandledException. It is rethrown when that call returns
                // false.
                NotifyActionCancelled(action);
                if (!CadApplication.OnUnhandledException(this, e))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Уведомляет об отмененном выполнении.
        /// </summary>
        private void NotifyActionCancelled(CadEnvironmentAction action)
        {
            ActionCancelled?.Invoke(new ActionCancelledEventArgs(action));
        }

        /// <summary>
        /// Выполняет действие и уведомляет о исходе.
        /// </summary>
        /// <exception cref="Exception">Ошибка во время выполнения действия.</exception>
        private void InvokeActionAndNotify(CadEnvironmentAction action)
        {
            // The ActionDone and ActionFailed handlers also run inside the client-code scope,
            // which is disposed only when the method returns.
            using var _ = ClientCodeObservation.EnterClientCode();
            if (TryInvokeAction(action))
            {
                ActionDone?.Invoke(new ActionDoneEventArgs(action));
            }
            else
            {
                ActionFailed?.Invoke(new ActionFailedEventArgs(action));
            }
        }

        /// <summary>
        /// Пытается выполнить действие.
        /// </summary>
        ///  <returns>Признак выполнено ли действие.</returns>
        private bool TryInvokeAction(CadEnvironmentAction action)
        {
            // On a disposed executor this throws, and InvokeAction then reports the action as
            // cancelled.
            ThrowIfDisposed();

            using CadEnvironment environment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, isCadContext: true);

            // A fresh CAD-context environment is built for each action and disposed after it. The
            // four exception types below count as expected failures and return false, which raises
            // ActionFailed.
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

        /// <summary>
        /// Регистрирует отмену элемента работы, если было запрошено отмену в токен отмены действия.
        /// </summary>
        /// <param name="actionCancellationToken">Токен отмены действия.</param>
        /// <param name="workItem">Элемент работы.</param>
        /// <returns>Регистрация в токене отмены действия.</returns>
        private static CancellationTokenRegistration RegisterWorkItemCancellation(CancellationToken actionCancellationToken, CadContextExecutorWorkItem workItem)
        {
            // The work item is passed as state, so the lambda captures nothing. TryCancel's result
            // is ignored because an item that is running or finished cannot be cancelled.
            return actionCancellationToken.Register(ctx => ((CadContextExecutorWorkItem)ctx!).TryCancel(), workItem);
        }

        /// <summary>
        /// Объединяет токен отмены действия с общим токеном отмены.
        /// </summary>
        /// <param name="actionCancellationToken">Токен отмены действия.</param>
        /// <returns>Связанный исходный токен отмены.</returns>
        [NotNull]
        private CancellationTokenSource LinkWithAllActionsToken(CancellationToken actionCancellationToken)
        {
            // The linked token fires when either shutdown or the caller's token is cancelled.
            // Execute disposes it after the wait.
            return CancellationTokenSource.CreateLinkedTokenSource(_allActionsCancellationTokenSource.Token, actionCancellationToken);
        }
    }
}
