using Prisarix.CadInterop.Objects.Primitives.Entries;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// Represents a BlockTableRecord in <see cref="IDbBlockTable"/>.
    /// </summary>
    [PublicAPI]
    public interface IDbBlockTableRecord : IDbSymbolTableRecord
    {
        /// <summary>
        /// Gets or sets blockTableRecord description comments.
        /// </summary>
        [NotNull]
        string Comments { get; set; }

        /// <summary>
        /// Gets or sets pathName for insertion
        /// </summary>
        [NotNull]
        string PathName { get; set; }

        /// <summary>
        /// Gets or sets insertion Origin.
        /// </summary>
        CadPoint3D Origin { get; set; }

        /// <summary>
        /// Gets or sets ObjectId of the <see cref="IDbSequenceEnd"/> in this BlockTableRecord.
        /// </summary>
        ObjectId BlockEnd { get; set; }

        /// <summary>
        /// Returns whether or not this block has preview icon available.
        /// </summary>
        bool HasPreviewIcon { get; }

        /// <summary>
        /// A byte representation of the 32x32 preview icon. Supports xbgr, xrgb, bgra, and rgba formatted BITMAPINFOHEADER DIBs.
        /// </summary>
        [NotNull]
        byte[] GetPreviewIcon { get; set; }

        /// <summary>
        /// Returns whether or not this block has associated attribute definitions.
        /// </summary>
        bool HasAttributeDefinitions { get; }

        /// <summary>
        /// Returns whether or not this block is anonymous
        /// </summary>
        bool IsAnonymous { get; }

        /// <summary>
        /// Returns whether or not this is xreffed block
        /// </summary>
        bool IsFromExternalReference { get; }

        /// <summary>
        /// Returns whether or not this is overlay block
        /// </summary>
        bool IsFromOverlayReference { get; }

        /// <summary>
        /// Returns whether or not this is layout block
        /// </summary>
        bool IsLayout { get; }

        /// <summary>
        /// Gets or sets layout ObjectId for this block (Only occurs if IsLayout is true)
        /// </summary>
        ObjectId LayoutId { get; set; }

        /// <summary>
        /// Gets or sets whether or not this block xref is loaded.
        /// </summary>
        bool IsUnloaded { get; set; }

        /// <summary>
        /// Determines whether or not Anonymous block is stretched or scaled when inserting scale does not match 1,1,1
        /// </summary>
        BlockScaling BlockScaling { get; set; }

        /// <summary>
        /// Gets or sets block insertion units.
        /// </summary>
        UnitsValue BlockInsertUnits { get; set; }

        /// <summary>
        /// Returns new <see cref="ICadDbEntity"/> <see cref="CadDbEntryBase{T}"/> allocator.
        /// </summary>
        /// <typeparam name="T">Type of entity to allocate entry to be used during iteration.</typeparam>
        [NotNull, MustUseReturnValue]
        CadDbEntryBase<T> NewEntry<T>() where T : class, ICadDbEntity;

        /// <summary>
        /// Creates an enumerator that iterates through the entities of this record.
        /// </summary>
        /// <param name="skipErasedEntities">Pass in true to enumerate only non-erased entity, otherwise false enumerates erased entities and valid entities.</param>
        [NotNull]
        IDbObjectEnumerable NewIterator(bool skipErasedEntities = true);

        /// <summary>
        /// Returns the ObjectId of the <see cref="IDbBlockBegin"/> of this record.
        /// </summary>
        ObjectId BlockBeginId();

        /// <summary>
        /// Returns the array of ids of all AcDbBlockReferences referencing this record or its anonymous siblings
        /// </summary>
        [NotNull]
        ObjectId[] GetBlockReferenceIds(bool directOnly = true, bool forceValidity = false);

        /// <summary>
        /// Returns the array of ids of all erased AcDbBlockReferences referencing this record or its anonymous siblings.
        /// </summary>
        [NotNull]
        ObjectId[] GetErasedBlockReferenceIds();


        /// <summary>
        /// Returns an ObjectId rather than the object itself, so the caller opens the object it
        /// names.
        /// </summary>
        ObjectId GetSortentsTableId();

        /// <summary>
        /// Returns the database of the xref this block record is from
        /// </summary>
        [NotNull]
        CadDatabaseCookie XrefDatabase(bool includeUnresolved = false);

        /// <summary>
        /// Returns the xref status of this block record
        /// </summary>
        XrefStatus XrefStatus();

        /// <summary>
        /// Moves ownership of the given entities into this record. The array must not be null.
        /// </summary>
        void AssumeOwnershipOf([NotNull] ObjectId[] entitiesToMove);

        /// <summary>
        /// Sets the flag that Explodable reads.
        /// </summary>
        void SetExplodable(bool explodable);

        /// <summary>
        /// Reads the flag that SetExplodable sets.
        /// </summary>
        bool Explodable();

        /// <summary>
        /// Calculates the geometric extents of the <see cref="ICadDbEntity"/> objects contained in this blockTableRecord.
        /// </summary>
        [CanBeNull, MustUseReturnValue]
        DbExtents GetGeomExtents();
    }

    /// <summary>
    /// Internal extension of the public record interface that adds members hidden from the public
    /// API. Records seen through it are also ICadDbObjectInternal, so code inside the assembly can
    /// reach both sets of internal members through one reference.
    /// </summary>
    internal interface IDbBlockTableRecordInternal : IDbBlockTableRecord, ICadDbObjectInternal
    {
        /// <summary>
        /// Adds an entity to this record. The public interface declares no member that does this,
        /// so use it only from inside the assembly. The entity must not be null.
        /// </summary>
        void AppendDbEntity([NotNull] ICadDbEntity entity);
    }
}
