using JetBrains.Annotations;
using Prisarix.CadInterop.Diagnostics;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.CustomOsnapMode 
{
    /// <summary>
    /// Базовая реализация привязки к точке.
    /// </summary>
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal sealed class CustomOsnapModeInternal 
    {
        /// <summary>
        /// Экземпляр привязки к точке.
        /// </summary>
        [NotNull]
        private readonly ICustomOsnapMode _customOsnapMode;

        /// <summary>
        /// Указатель на объект привязки к точке.
        /// </summary>
        private IntPtr _nativeInstance;

        /// <summary>
        /// Конструктор.
        /// </summary>
        internal CustomOsnapModeInternal(
            [NotNull] ICustomOsnapMode customOsnapMode,
            [NotNull] CustomOsnapInfoInternal customOsnapInfoInternal,
            [NotNull] GlyphInternal glyphInternal,
            [NotNull] CadObjectDescriptor osnapDescriptor,
            [NotNull] CadObjectDescriptor entityDescriptor
        )
        {
            Guard.ThrowIf.Argument.IsNull(entityDescriptor, nameof(entityDescriptor));
            Guard.ThrowIf.Argument.IsNull(osnapDescriptor, nameof(osnapDescriptor));
            Guard.ThrowIf.Argument.IsNull(customOsnapMode, nameof(customOsnapMode));
            Guard.ThrowIf.Argument.IsNull(customOsnapInfoInternal, nameof(customOsnapInfoInternal));
            Guard.ThrowIf.Argument.IsNull(glyphInternal, nameof(glyphInternal));

            _customOsnapMode = customOsnapMode;

            CustomOsnapInfoInternal = customOsnapInfoInternal;
            GlyphInternal = glyphInternal;
            OsnapDescriptor = osnapDescriptor;
            EntityDescriptor = entityDescriptor;
        }

        /// <summary>
        /// Указатель на объект привязки к точке.
        /// </summary>
        internal IntPtr NativeInstance
        {
            set => _nativeInstance = value;
        }

        /// <summary>
        /// Возвращает дескриптор, который определяет OSNAP объект.
        /// </summary>
        [NotNull]
        internal CadObjectDescriptor OsnapDescriptor { get; }

        /// <summary>
        /// Возвращает дескриптор, который определяет объект, с которым была определена OSNAP.
        /// </summary>
        [NotNull]
        internal CadObjectDescriptor EntityDescriptor { get; }

        /// <summary>
        /// Возвращает имя пользовательской привязки к точке в форме строки.
        /// </summary>
        [NotNull]
        internal string Name
        {
            get
            {
                using var _ = ClientCodeObservation.EnterClientCode();
                try
                {
                    return _customOsnapMode.Name;
                }
                catch (Exception e)
                {
                    if (!CadApplication.OnUnhandledException(this, e))
                    {
                        throw;
                    }

                    return string.Empty;
                }
            }
        }
        
        /// <summary>
        /// Возвращает подсказку, которая будет выводиться в Tooltip
        /// </summary>
        [NotNull]
        internal string Tooltip
        {
            get
            {
                using var _ = ClientCodeObservation.EnterClientCode();
                try
                {
                    return _customOsnapMode.Tooltip;
                }
                catch (Exception e)
                {
                    if (!CadApplication.OnUnhandledException(this, e))
                    {
                        throw;
                    }

                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Возвращает экземпляр класса CustomOsnapInfo.
        /// </summary>
        [NotNull]
        internal CustomOsnapInfoInternal CustomOsnapInfoInternal { get; }

        /// <summary>
        /// Возвращает экземпляр класса Glyph, который содержит методы и свойства для управления глифом.
        /// </summary>
        [NotNull]
        internal GlyphInternal GlyphInternal { get; }
    }
}
