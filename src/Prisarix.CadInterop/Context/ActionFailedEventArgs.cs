using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Context
{
    /// <summary>
    /// Аргументы, необходимые для уведомлений, связанных с неуспешным завершением работы запрошенного у программы CAD выполнения.
    /// </summary>
    [PublicAPI]
    public sealed class ActionFailedEventArgs : EventArgs
    {
        /// <summary>
        /// Internal, so failure notifications carry arguments built only inside this assembly.
        /// </summary>
        internal ActionFailedEventArgs([NotNull] CadEnvironmentAction action)
        {
            // Guarding here keeps Action non-null for every handler reading it.
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));

            Action = action;
        }

        /// <summary>
        /// Действие, завершившееся неуспешно.
        /// </summary>
        [NotNull]
        public CadEnvironmentAction Action { get; }
    }
}
