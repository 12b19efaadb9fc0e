using JetBrains.Annotations;
using System.Threading.Tasks;

namespace Prisarix.CadInterop.Context
{
    /// <summary>
    /// Элемент работы для открытого для ожидания исполнителя контекста Cad.
    /// </summary>
    internal sealed class AwaitableCadContextExecutorWorkItem : CadContextExecutorWorkItem
    {
        [NotNull]
        private readonly TaskCompletionSource _taskCompletionSource;

        private AwaitableCadContextExecutorWorkItem([NotNull] CadEnvironmentAction action)
            : base(action)
        {
            _taskCompletionSource = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        }

        /// <summary>
        /// Создает новый экземпляр класса <see cref="AwaitableCadContextExecutorWorkItem"/>.
        /// </summary>
        [NotNull]
        public static AwaitableCadContextExecutorWorkItem Create([NotNull] CadEnvironmentAction action)
        {
            return new AwaitableCadContextExecutorWorkItem(action);
        }

        /// <summary>
        /// Синхронно ожидает окончания выполнения действия или отмены.
        /// </summary>
        public void Wait()
        {
            // ReSharper disable once MethodHasAsyncOverload
            _taskCompletionSource.Task.GetAwaiter().GetResult();
        }

        protected override void OnCancelled()
        {
            _taskCompletionSource.TrySetResult();
        }

        protected override void OnCompleted()
        {
            _taskCompletionSource.TrySetResult();
        }
    }
}
