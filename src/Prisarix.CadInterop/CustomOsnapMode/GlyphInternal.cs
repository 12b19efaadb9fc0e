using JetBrains.Annotations;
using Prisarix.CadInterop.Logging;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Prisarix.CadInterop.CustomOsnapMode 
{
    /// <summary>
    /// Базовая реализация графического примитива совершения привязки к узлу.
    /// </summary>
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal sealed class GlyphInternal 
    {
        /// <summary>
        /// Провайдер окружения среды.
        /// </summary>
        [NotNull]
        private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

        /// <summary>
        /// Экземпляр графического примитива.
        /// </summary>
        [NotNull]
        private readonly IGlyph _glyph;

        /// <summary>
        /// Указатель на объект графического примитива.
        /// </summary>
        private IntPtr _nativeInstance;

        /// <summary>
        /// Текущий подключенный логгер.
        /// </summary>
        [NotNull]
        private readonly ILogger _logger;

        /// <summary>
        /// Конструктор.
        /// </summary>
        internal GlyphInternal(
            [NotNull] CadEnvironmentInternalProvider environmentInternalProvider,
            [NotNull] IGlyph glyph, 
            [NotNull] ILogger logger
        )
        {
            Guard.ThrowIf.Argument.IsNull(environmentInternalProvider, nameof(environmentInternalProvider));
            Guard.ThrowIf.Argument.IsNull(glyph, nameof(glyph));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _environmentInternalProvider = environmentInternalProvider;
            _glyph = glyph;
            _logger = logger;
        }

        /// <summary>
        /// Указатель на объект графического примитива.
        /// </summary>
        internal IntPtr NativeInstance
        {
            set => _nativeInstance = value;
        }

        /// <summary>
        /// Устанавливает расположение привязки к точке в системе координат пользователя.
        /// </summary>
        internal void SetLocation(CadPoint3D point)
        {
            try
            {
                using CadEnvironment environment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, isCadContext: true);
                _glyph.SetLocation(environment, point);
            }
            catch(Exception e)
            {
                if (!CadApplication.OnUnhandledException(this, e))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Рисует объект в интерактивном режиме.
        /// </summary>
        internal void SubViewportDraw([NotNull] IGiViewportDraw viewportDraw)
        {
            Guard.ThrowIf.Argument.IsNull(viewportDraw, nameof(viewportDraw));

            try
            {
                using CadEnvironment environment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, isCadContext: true);
                _glyph.SubViewportDraw(environment, viewportDraw);
            }
            catch(Exception e)
            {
                if (!CadApplication.OnUnhandledException(this, e))
                {
                    throw;
                }
            }
        }
    }
}
