using JetBrains.Annotations;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Reactors.ObjectReactors
{
    /// <summary>
    /// Callbacks are invoked by DbObjectReactorInternal for every registered reactor, in
    /// registration order. All reactors handling one event share a single CadEnvironment instance.
    /// That instance is disposed once the last reactor returns, so it must not be kept beyond the
    /// call. An exception thrown from a callback goes to CadApplication.OnUnhandledException. If
    /// that returns true, the remaining reactors are still called. Otherwise the exception
    /// propagates to the caller of the event method. A reactor may add or remove reactors from
    /// inside a callback. That change applies from the next event, not the current one.
    /// </summary>
    [PublicAPI]
    public interface IDbObjectReactor
    {
        /// <summary>
        /// объект стал cancelled
        /// </summary>
        /// <param name="cadEnvironment">CAD окружение</param>
        /// <param name="dbObject">базовый объект для этого события</param>
        /// <remarks>Вызывается, если транзакция была прервана.</remarks>
        void Cancelled(CadEnvironment cadEnvironment, [NotNull] ICadDbObjectReadOnly dbObject);

        /// <summary>
        /// объект был скопирован
        /// </summary>
        /// <param name="cadEnvironment">CAD окружение</param>
        /// <param name="dbObject">Объект-источник</param>
        /// <param name="newObject">Эквивалентный новый объект</param>
        void Copied(CadEnvironment cadEnvironment, [NotNull] ICadDbObjectReadOnly dbObject, [NotNull] ICadDbObjectReadOnly newObject);

        /// <summary>
        /// объект стал erased, обрабатывая это событие можно определять, что объект помечен как стирание или отменено!
        /// </summary>
        /// <param name="cadEnvironment">CAD окружение</param>
        /// <param name="dbObject">базовый объект для этого события</param>
        /// <param name="erased">Если  True - делает объект erase, иначе делает unerase</param>
        void Erased(
            CadEnvironment cadEnvironment,
            [NotNull] ICadDbObjectReadOnly dbObject,
            bool erased);

        /// <summary>
        /// объект scheduled для деактивации
        /// </summary>
        /// <param name="cadEnvironment">CAD окружение</param>
        /// <param name="dbObject">базовый объект для этого события</param>
        void Goodbye(CadEnvironment cadEnvironment, [NotNull] ICadDbObjectReadOnly dbObject);

        /// <summary>
        /// объект становится open для модификации
        /// </summary>
        /// <param name="cadEnvironment">CAD окружение</param>
        /// <param name="dbObject">базовый объект для этого события</param>
        /// <remarks>Событие не вызывается когда объект напрямую модифицирован (например, через корректировку координат). Аффекты события могут быть не допущены или откачены.</remarks>
        void OpenedForModify(CadEnvironment cadEnvironment, [NotNull] ICadDbObjectReadOnly dbObject);

        /// <summary>
        /// объект модифицирован (close и ok просмотра)
        /// </summary>
        /// <param name="cadEnvironment">CAD окружение</param>
        /// <param name="dbObject">базовый объект для этого события</param>
        void Modified(CadEnvironment cadEnvironment, [NotNull] ICadDbObjectReadOnly dbObject);

        /// <summary>
        /// объект, содержащийся в группе объекта, был в модификации
        /// </summary>
        /// <param name="cadEnvironment">CAD окружение</param>
        /// <param name="dbObject">базовый объект для этого события</param>
        /// <remarks>
        /// Событие происходит только для объектов группы. Оно не обрабатывается для блоков и полилиний.
        /// Событие модифицирует вызванное событие во время подработки модификации, и может даже поступить
        /// время отмены. После приема модификации в групповую группу генерируется только событие modified,
        /// для модификаций блока объекта генерируются и modified и subobjModified, затем все объекты, приобретшие ссылку
        /// на блок, генерируют только subobjModified.
        /// </remarks>
        void SubObjModified(CadEnvironment cadEnvironment, [NotNull] ICadDbObjectReadOnly dbObject);

        /// <summary>
        /// изменение объекта отменено
        /// </summary>
        /// <param name="cadEnvironment">CAD окружение</param>
        /// <param name="dbObject">базовый объект для этого события</param>
        void ModifyUndone(CadEnvironment cadEnvironment, [NotNull] ICadDbObjectReadOnly dbObject);

        /// <summary>
        /// objects xDictionary was modified
        /// </summary>
        /// <param name="cadEnvironment">CAD окружение</param>
        /// <param name="dbObject">базовый объект для этого события</param>
        void ModifiedXData(CadEnvironment cadEnvironment, [NotNull] ICadDbObjectReadOnly dbObject);

        /// <summary>
        /// объект стал unappened прочь базы объекта
        /// </summary>
        /// <param name="cadEnvironment">CAD окружение</param>
        /// <param name="dbObject">базовый объект для этого события</param>
        void Unappended(CadEnvironment cadEnvironment, [NotNull] ICadDbObjectReadOnly dbObject);

        /// <summary>
        /// объект только что стал reappended в базу объекта
        /// </summary>
        /// <param name="cadEnvironment">CAD окружение</param>
        /// <param name="dbObject">базовый объект для этого события</param>
        void Reappended(CadEnvironment cadEnvironment, [NotNull] ICadDbObjectReadOnly dbObject);

        /// <summary>
        /// объект закрыт
        /// </summary>
        /// <param name="cadEnvironment">CAD окружение</param>
        /// <param name="id">идентификатор объекта приведенного события</param>
        void ObjectClosed(CadEnvironment cadEnvironment, ObjectId id);
    }
}
