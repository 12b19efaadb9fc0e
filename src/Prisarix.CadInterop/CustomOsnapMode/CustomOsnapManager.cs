using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.CustomOsnapMode 
{
    /// <summary>
    /// Адаптер для работы с менеджером пользовательских привязок к узлу.
    /// </summary>
    [PublicAPI]
    public readonly ref struct CustomOsnapManager
    {
        /// <summary>
        /// Менеджер пользовательских привязок к узлу.
        /// </summary>
        [NotNull]
        private readonly ICustomOsnapManager _customOsnapManager;

        internal CustomOsnapManager([NotNull] ICustomOsnapManager customOsnapManager)
        {
            Guard.ThrowIf.Argument.IsNull(customOsnapManager, nameof(customOsnapManager));

            _customOsnapManager = customOsnapManager;
        }

        /// <summary>
        /// Добавление существующей пользовательской привязки к узлу.
        /// </summary>
        /// <param name="descriptor">Целевой объект.</param>
        /// <param name="customOsnapMode">Добавляемая пользовательская привязка.</param>
        public void AddCustomOsnapMode([NotNull] CadObjectDescriptor descriptor, [NotNull] ICustomOsnapMode customOsnapMode)
        {
            Guard.ThrowIf.Argument.IsNull(customOsnapMode, nameof(customOsnapMode));
            Guard.ThrowIf.Argument.IsNull(descriptor, nameof(descriptor));

            _customOsnapManager.AddCustomOsnapMode(descriptor, customOsnapMode);
        }

        /// <summary>
        /// Удаление существующей пользовательской привязки к узлу.
        /// </summary>
        /// <param name="customOsnapMode">Удаляемая привязка.</param>
        public void RemoveCustomOsnapMode([NotNull] ICustomOsnapMode customOsnapMode)
        {
            Guard.ThrowIf.Argument.IsNull(customOsnapMode, nameof(customOsnapMode));

            _customOsnapManager.RemoveCustomOsnapMode(customOsnapMode);
        }

        internal void Dispose()
        {
        }
    }
}
