using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    /// <summary>
    /// Implementations are called in registration order, once per registration, so a duplicate
    /// registration means duplicate calls. All reactors of one notification share a single
    /// CadEnvironment. Every CadDatabaseCookie passed in is disposed as soon as the last reactor
    /// returns, so it must not be stored. An exception thrown here is offered to
    /// CadApplication.OnUnhandledException. If that returns true, the remaining reactors still run;
    /// if false, it is rethrown and they are skipped. Registering or unregistering from inside a
    /// callback takes effect from the next notification. In BeginSave, intendedName may be null.
    /// </summary>
    [PublicAPI]
    public interface IEditorReactor : IApplicationReactor
    {
        /// <summary>
        /// Will Start
        /// </summary>
        /// <param name="cadEnvironment">Скриптовое окружение.</param>
        /// <param name="interName">internal name команды</param>
        void CommandWillStart(CadEnvironment cadEnvironment, [NotNull] string interName);


        /// <summary>
        /// Ended
        /// </summary>
        /// <param name="cadEnvironment">Скриптовое окружение.</param>
        /// <param name="interName">internal name команды</param>
        void CommandEnded(CadEnvironment cadEnvironment, [NotNull] string interName);


        /// <summary>
        /// Canceled
        /// </summary>
        /// <param name="cadEnvironment">Скриптовое окружение.</param>
        /// <param name="interName">internal name команды</param>
        void CommandCanceled(CadEnvironment cadEnvironment, [NotNull] string interName);


        /// <summary>
        /// Failed
        /// </summary>
        /// <param name="cadEnvironment">Скриптовое окружение.</param>
        /// <param name="interName">internal name команды</param>
        void CommandFailed(CadEnvironment cadEnvironment, [NotNull] string interName);

        /// <summary>
        /// Document opened
        /// </summary>
        /// <param name="filename">Имя КД-файла</param>
        /// <param name="cadEnvironment">Скриптовое окружение.</param>
        /// <param name="database">Объект, который содержит все объекты, прочитанные из файла</param>
        void EndDwgOpen(CadEnvironment cadEnvironment, [NotNull] string filename, [NotNull] CadDatabaseCookie database);

        /// <summary>
        /// Database destroyed
        /// </summary>
        /// <param name="database">Объект, который содержит все объекты, прочитанные из файла</param>
        /// <param name="cadEnvironment">Скриптовое окружение.</param>
        void DatabaseToBeDestroyed(CadEnvironment cadEnvironment, [NotNull] CadDatabaseCookie database);

        /// <summary>
        /// Database was created
        /// </summary>
        /// <param name="cadEnvironment">Скриптовое окружение.</param>
        /// <param name="database">Объект, который содержит все объекты, прочитанные из файла</param>
        void DatabaseConstructed(CadEnvironment cadEnvironment, [NotNull] CadDatabaseCookie database);

        /// <summary>
        /// Сохранение завершено, запись на диск завершена
        /// </summary>
        /// <param name="cadEnvironment">Скриптовое окружение.</param>
        /// <param name="database">объект, который содержит все объекты, прочитанные из файла</param>
        /// <param name="actualName">полное имя фала, в который выполнялась запись</param>
        /// <param name="isAutoSave">True - если автосохранение</param>
        void SaveComplete(CadEnvironment cadEnvironment, [NotNull] CadDatabaseCookie database,
            [NotNull] string actualName,
            bool isAutoSave);

        /// <summary>
        /// Before Quit
        /// </summary>
        /// <param name="cadEnvironment">Скриптовое окружение.</param>
        void BeginQuit(CadEnvironment cadEnvironment);

        /// <summary>
        /// After.
        /// </summary>
        /// <param name="cadEnvironment">Скриптовое окружение.</param>
        /// <param name="database">Database objects</param>
        void InitialDwgFileOpenComplete(CadEnvironment cadEnvironment, [NotNull] CadDatabaseCookie database);

        /// <summary>
        /// Saving.
        /// </summary>
        /// <param name="cadEnvironment">Скриптовое окружение.</param>
        /// <param name="database">Database that will be saved.</param> 
        /// <param name="intendedName">Actual path of database</param>
        /// <param name="isAutoSave">True - autosave</param>
        /// <remarks>Вызывается перед записью базы</remarks>
        void BeginSave(
            CadEnvironment cadEnvironment,
            [NotNull] CadDatabaseCookie database,
            [CanBeNull] string intendedName,
            bool isAutoSave);

        /// <summary>
        /// Начало клонирования объекта 
        /// </summary>
        void BeginDeepClone(
            CadEnvironment cadEnvironment,
            [NotNull] CadDatabaseCookie databaseTo,
            [NotNull] DbIdMappingCookie idMapping);

        /// <summary>
        /// Начало отмены клонирования
        /// </summary>
        void AbortDeepClone(CadEnvironment cadEnvironment, [NotNull] DbIdMappingCookie idMapping);

        /// <summary>
        /// Конец клонирования объекта
        /// </summary>
        void EndDeepClone(CadEnvironment cadEnvironment, [NotNull] DbIdMappingCookie idMapping);
    }
}
