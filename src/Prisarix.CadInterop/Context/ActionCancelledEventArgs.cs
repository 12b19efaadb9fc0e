using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Context
{
    /// <summary>
    /// Аргументы, необходимые для уведомлений, связанных с отменой запланированного действия.
    /// </summary>
    [PublicAPI]
    public sealed class ActionCancelledEventArgs : EventArgs
    {
        /// <summary>
        /// Internal, so only code in this assembly can create these arguments.
        /// </summary>
        internal ActionCancelledEventArgs([NotNull] CadEnvironmentAction action)
        {
            // Checked here so handlers can rely on the NotNull Action.
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));

            Action = action;
        }

        /// <summary>
        /// Отмененное действие.
        /// </summary>
        [NotNull]
        public CadEnvironmentAction Action { get; }
    }
}
