using JetBrains.Annotations;
using Prisarix.Common.Guard;
using System.Threading;

namespace Prisarix.CadInterop.Context
{
    /// <summary>
    /// Элемент работы для исполнителя контекста Cad.
    /// </summary>
    internal abstract class CadContextExecutorWorkItem
    {
        /// <summary>
        /// Текущее состояние элемента работы.
        /// </summary>
        private int _state;

        [NotNull]
        private readonly CadEnvironmentAction _action;

        protected CadContextExecutorWorkItem([NotNull] CadEnvironmentAction action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));

            _action = action;
        }

        /// <summary>
        /// Пытается отменить запрошенное выполнение.
        /// </summary>
        /// <returns>True, если выполнение было отменено; в противном случае false.</returns>
        public bool TryCancel()
        {
            if (!TryToggleState(WorkItemState.Pending, WorkItemState.Cancelled))
            {
                return false;
            }

            OnCancelled();
            return true;
        }

        /// <summary>
        /// Пытается запустить запрошенное выполнение.
        /// </summary>
        /// <returns>True, если выполнение было запущено; в противном случае false.</returns>
        public bool TryStart([System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out CadEnvironmentAction? action)
        {
            if (TryToggleState(WorkItemState.Pending, WorkItemState.Running))
            {
                action = _action;
                return true;
            }

            action = null;
            return false;
        }

        /// <summary>
        /// Отмечает окончание выполнения запрошенного действия.
        /// </summary>
        public void Complete()
        {
            ToggleStateOrThrow(WorkItemState.Running, WorkItemState.Finished);
            OnCompleted();
        }

        /// <summary>
        /// Возвращает признак, отменено ли данное выполнение.
        /// </summary>
        public bool IsCancelled => Volatile.Read(ref _state) == (int)WorkItemState.Cancelled;

        /// <summary>
        /// Обработчик уведомления, что выполнение было отменено.
        /// </summary>
        protected virtual void OnCancelled()
        {
        }

        /// <summary>
        /// Обработчик уведомления, что выполнение было завершено.
        /// </summary>
        protected virtual void OnCompleted()
        {
        }

        /// <summary>
        /// Переводит текущее состояние выполнения из состояния oldState в состояние newState.
        /// </summary>
        private bool TryToggleState(WorkItemState oldState, WorkItemState newState)
        {
            return Interlocked.CompareExchange(ref _state, (int)newState, (int)oldState) == (int)oldState;
        }

        /// <summary>
        /// Переводит текущее состояние выполнения из состояния oldState в состояние newState или выбрасывает исключение.
        /// </summary>
        /// <param name="oldState">Old WorkItemState.</param>
        /// <param name="newState">New WorkItemState.</param>
        /// <exception cref="InvariantFailedException">Исключение из-за нарушения инварианта.</exception>
        private void ToggleStateOrThrow(WorkItemState oldState, WorkItemState newState)
        {
            Guard.ThrowIf.Invariant.Failed(TryToggleState(oldState, newState), $"state was not toggled {oldState} -> {newState}");
        }

        /// <summary>
        /// Состояние элемента работы.
        /// </summary>
        private enum WorkItemState
        {
            Pending,
            Running,
            Cancelled,
            Finished
        }
    }
}
