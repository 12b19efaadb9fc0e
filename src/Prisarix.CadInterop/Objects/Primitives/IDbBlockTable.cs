using Prisarix.CadInterop.Objects.Primitives.Entries;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public interface IDbBlockTable : IDbSymbolTable
    {
        /// <summary>
        /// Returns the ModelSpace BlockTableRecordId
        /// </summary>
        ObjectId SpaceRecordId();

        /// <summary>
        /// Returns the PaperSpace BlockTableRecordId
        /// </summary>
        ObjectId PaperSpaceId();

        /// <summary>
        /// Returns new <see cref="IDbBlockTableRecord"/> <see cref="CadDbEntryBase{T}"/> allocator
        /// </summary>
        /// <typeparam name="T">Type of BlockTableRecord to allocate entry to be used during iteration.</typeparam>
        [NotNull]
        CadDbEntryBase<T> NewBlockTableEntry<T>()
            where T : class, IDbBlockTableRecord;
    }

    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IDbBlockTableInternal : IDbBlockTable, ICadDbObjectInternal
    {
        /// <summary>
        /// Add exists only on the internal interface, so callers holding a public IDbBlockTable
        /// cannot add records through it.
        /// </summary>
        ObjectId Add([NotNull] IDbBlockTableRecord record);
    }
}
