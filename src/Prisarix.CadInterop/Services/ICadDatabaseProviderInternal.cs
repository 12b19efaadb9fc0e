using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    interface ICadDatabaseProviderInternal
    {
        /// <summary>
        /// Only true promises a non-null database. False leaves its value unspecified.
        /// </summary>
        [MustUseReturnValue]
        [ContractAnnotation("=> false; => true, database:notnull")]
        bool TryProvide([NotNull]CadDatabaseId id, [CanBeNull]out ICadDatabase database);

        /// <summary>
        /// Looks up the owning database by an object id instead of a database id.
        /// </summary>
        [MustUseReturnValue]
        [ContractAnnotation("=> false; => true, database:notnull")]
        bool TryProvide(ObjectId id, [CanBeNull]out ICadDatabase database);
        
        /// <summary>
        /// Добавляет базу в список обслуживания вне контекста CAD.
        /// </summary>
        [UsedImplicitly]
        void AddDatabase([NotNull] ICadDatabase database);

        /// <summary>
        /// Удаляет базу из списка обслуживания вне контекста CAD.
        /// </summary>
        [UsedImplicitly]
        void RemoveDatabase([NotNull] CadDatabaseId id);

        /// <summary>
        /// Добавляет в список всех id объектов в базе.
        /// </summary>
        [UsedImplicitly]
        void AddObjectIdsFromDatabase([NotNull] ICadDatabase database);
       
        /// <summary>
        /// Добавляет в список id одного объекта.
        /// </summary>
        [UsedImplicitly]
        void AddObjectId([NotNull] CadDatabaseId databaseId, ObjectId objectId);
    }
}
