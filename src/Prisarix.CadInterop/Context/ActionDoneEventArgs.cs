using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Context
{
    /// <summary>
    /// Аргументы, необходимые для уведомлений, связанных с завершением работы запрошенного у программы CAD выполнения.
    /// </summary>
    [PublicAPI]
    public sealed class ActionDoneEventArgs : EventArgs
    {
        /// <summary>
        /// Internal: subscribers read these arguments, but only this assembly builds them.
        /// </summary>
        internal ActionDoneEventArgs([NotNull] CadEnvironmentAction action)
        {
            // Null is rejected here to back the NotNull contract on Action.
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));

            Action = action;
        }

        /// <summary>
        /// Действие, завершившее работу.
        /// </summary>
        [NotNull]
        public CadEnvironmentAction Action { get; }
    }
}
