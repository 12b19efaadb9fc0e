using JetBrains.Annotations;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Reactors.DatabaseReactors
{
    /// <summary>
    /// Every callback receives a read-only database cookie and read-only objects, so reactors
    /// observe changes but get nothing writable here. ObjectErased fires both when an object is
    /// erased and when the erase is undone, and the flag tells which. ObjectReAppended reverses an
    /// earlier ObjectUnAppended. HeaderSysVarWillChange and HeaderSysVarChanged carry the same
    /// variable name for one change. The ids passed to ProxyResurrectionCompleted are never null,
    /// but the array may be empty.
    /// </summary>
    [PublicAPI]
    public interface IDatabaseReactor
    {
        /// <summary>
        /// Объект добавлен в базу данных
        /// </summary>
        void ObjectAppended(CadEnvironment cadEnvironment, [NotNull] CadDatabaseReadonlyCookie database, [NotNull] ICadDbObjectReadOnly dbObject);

        /// <summary>
        /// Объект удален из базы данных
        /// </summary>
        void ObjectUnAppended(CadEnvironment cadEnvironment, [NotNull] CadDatabaseReadonlyCookie database, [NotNull] ICadDbObjectReadOnly dbObject);

        /// <summary>
        /// Объект был отменен из unappended состояния
        /// </summary>
        void ObjectReAppended(CadEnvironment cadEnvironment, [NotNull] CadDatabaseReadonlyCookie database, [NotNull] ICadDbObjectReadOnly dbObject);

        /// <summary>
        /// Объект открыт для модификации
        /// </summary>
        void ObjectOpenedForModify(CadEnvironment cadEnvironment, [NotNull] CadDatabaseReadonlyCookie database, [NotNull] ICadDbObjectReadOnly dbObject);

        /// <summary>
        /// Объект изменен
        /// </summary>
        void ObjectModified(CadEnvironment cadEnvironment, [NotNull] CadDatabaseReadonlyCookie database, [NotNull] ICadDbObjectReadOnly dbObject);

        /// <summary>
        /// Объект стил/не стал erased, обрабатывая это событие можно определять, что объект помечен как стирание или отменено!
        /// </summary>
        void ObjectErased(CadEnvironment cadEnvironment, [NotNull] CadDatabaseReadonlyCookie database, [NotNull] ICadDbObjectReadOnly dbObject, bool erased);

        /// <summary>
        /// заголовочная системная переменная будет изменена
        /// </summary>
        /// <param name="database">База данных</param>
        /// <param name="name">Измененная системная переменная</param>
        /// <remarks>SysVarname должен быть сопоставим с тем же именем заголовочной системной переменной </remarks>
        void HeaderSysVarWillChange(CadEnvironment cadEnvironment, [NotNull] CadDatabaseReadonlyCookie database, [NotNull] string name);

        /// <summary>
        /// Заголовочная системная переменная была изменена
        /// </summary>
        /// <param name="database">База данных</param>
        /// <param name="name">Измененная системная переменная</param>
        /// <remarks>SysVarname должен быть сопоставим с тем же именем заголовочной системной переменной </remarks>
        void HeaderSysVarChanged(CadEnvironment cadEnvironment, [NotNull] CadDatabaseReadonlyCookie database, [NotNull] string name);

        /// <summary>
        /// Завершено возрождения всех доступных proxy в идентифицированном приложение
        /// </summary>
        void ProxyResurrectionCompleted(CadEnvironment cadEnvironment, [NotNull] CadDatabaseReadonlyCookie database, [NotNull] string appName,
            [NotNull] ObjectId[] ids);

        /// <summary>
        /// База сообщает, что в себе она умирает
        /// </summary>
        void Goodbye(CadEnvironment cadEnvironment, [NotNull] CadDatabaseReadonlyCookie database);
    }
}
