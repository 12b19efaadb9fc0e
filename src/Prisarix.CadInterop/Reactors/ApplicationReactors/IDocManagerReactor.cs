using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    /// <summary>
    /// Public callbacks for the document lifecycle. DocumentToBeDestroyed still receives the
    /// document cookie. DocumentDestroyed gets only the file name, since the document is gone by
    /// then. The activation callbacks accept a null document, so implementations must handle null
    /// there. DocumentLockModeChanged gets a controller whose Veto is the only operation it
    /// exposes. Because lock changes made by the current process also trigger this callback, an
    /// implementation that changes the lock mode itself will receive its own change.
    /// DocumentActivationModified reports the new flag value, not a document.
    /// </summary>
    [PublicAPI]
    public interface IDocManagerReactor : IApplicationReactor
    {
        /// <summary>
        /// Вызывается после создания нового документа.
        /// </summary>
        /// <param name="cadEnvironment">Окружение CAD.</param>
        /// <param name="document">Созданный документ.</param>
        void DocumentCreated(CadEnvironment cadEnvironment, [NotNull] CadDocumentCookie document);

        /// <summary>
        /// Вызывается перед удалением документа из памяти
        /// </summary>
        /// <param name="cadEnvironment">Окружение CAD.</param>
        /// <param name="document">Документ, который будет удален.</param>
        void DocumentToBeDestroyed(CadEnvironment cadEnvironment,
            [NotNull] CadDocumentCookie document);

        /// <summary>
        /// Вызывается после уничтожения документа в памяти.
        /// </summary>
        /// <param name="cadEnvironment">Окружение CAD.</param>
        /// <param name="fileName">Полный путь к файлу, хранившему изображение документа.</param>
        void DocumentDestroyed(CadEnvironment cadEnvironment,
            [NotNull] string fileName);

        /// <summary>
        /// Вызывается при изменении режима блокировки документа.
        /// </summary>
        /// <param name="cadEnvironment">Окружение CAD.</param>
        /// <param name="reactorController">Реактор</param>
        /// <param name="document">Документ.</param>
        /// <param name="myPreviousMode">Предыдущий режим блокировки.</param>
        /// <param name="myCurrentMode">Текущий режим блокировки.</param>
        /// <param name="currentMode">Режим блокировки какой был у документа.</param>
        /// <param name="commandName">Имя команды, запросившей изменение.</param>
        /// <remarks>
        /// Метод вызывается при изменении режима блокировки документа в том числе
        /// и текущим процессом.
        /// </remarks>
        void DocumentLockModeChanged(CadEnvironment cadEnvironment,
            [NotNull] IDocManagerReactorController reactorController,
            [NotNull] CadDocumentCookie document,
            DocLockMode myPreviousMode,
            DocLockMode myCurrentMode,
            DocLockMode currentMode,
            [NotNull] string commandName);

        /// <summary>
        /// Вызывается непосредственно перед тем, как документ становится активным.
        /// </summary>
        /// <param name="cadEnvironment">Окружение CAD.</param>
        /// <param name="documentActivating">Документ, который вскоре станет активным.</param>
        /// <remarks>
        /// Если делается попытка открыть повторно уже открытый документ, то DocumentToBeActivated()
        /// срабатывает при каждом выборе данного документа (как из списка открытых файлов, так и из
        /// вкладок). Кроме того, при уничтожении документа, исполняется условие
        /// ((currentDoc == null) && (docActivating != null)), которое приводит к срабатыванию
        /// DocumentToBeActivated при каждом его активации.
        /// </remarks>
        void DocumentToBeActivated(CadEnvironment cadEnvironment,
            [CanBeNull] CadDocumentCookie documentActivating);

        /// <summary>
        /// Перед деактивацией документа
        /// </summary>
        /// <param name="cadEnvironment">Окружение CAD.</param>
        /// <param name="documentActivated">Документ, который деактивируется</param>
        void DocumentToBeDeactivated(
            CadEnvironment cadEnvironment,
            [CanBeNull] CadDocumentCookie documentActivated);

        /// <summary>
        /// Вызывается при переключении ActivationEnable и DeActivationEnable в истину и соответствующим образом документы подготавливаются
        /// </summary>
        /// <param name="cadEnvironment">Окружение CAD.</param>
        /// <param name="activation">true - EnableDocumentActivation(),false - DisableDocumentActivation</param>
        void DocumentActivationModified(CadEnvironment cadEnvironment, bool activation);

        /// <summary>
        /// Вызывается после того, как документ стал активным.
        /// </summary>
        /// <param name="cadEnvironment">Окружение CAD.</param>
        /// <param name="document">Активный документ.</param>
        void DocumentActivated(CadEnvironment cadEnvironment,
            [CanBeNull] CadDocumentCookie document);
    }
}
