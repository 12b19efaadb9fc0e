using JetBrains.Annotations;

namespace Prisarix.CadInterop.Context 
{
    /// <summary>
    /// Элемент работы для не открытого для ожидания исполнителя контекста Cad.
    /// </summary>
    internal sealed class NotAwaitableCadContextExecutorWorkItem : CadContextExecutorWorkItem
    {
        private NotAwaitableCadContextExecutorWorkItem([NotNull] CadEnvironmentAction action)
            : base(action)
        {
        }

        /// <summary>
        /// Создает новый элемент работы <see cref="NotAwaitableCadContextExecutorWorkItem"/>.
        /// </summary>
        [NotNull]
        public static NotAwaitableCadContextExecutorWorkItem Create([NotNull] CadEnvironmentAction action)
        {
            return new NotAwaitableCadContextExecutorWorkItem(action);
        }
    }
}
