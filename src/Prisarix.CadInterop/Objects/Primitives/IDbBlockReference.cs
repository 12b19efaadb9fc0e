using Prisarix.CadInterop.Objects.Primitives.Entries;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// NewEntry is marked MustUseReturnValue, so code analysis flags any call that discards the
    /// returned allocator. SetSpatialFilter enables the filter unless enabled is passed as false,
    /// and it returns an ObjectId. SpatialFilterId reads an id back without needing a definition.
    /// AttributeIterator yields ObjectId values rather than attribute objects.
    /// </summary>
    [PublicAPI]
    public interface IDbBlockReference : ICadDbEntity
    {
        /// <summary>
        /// The block table record id for this block reference.
        /// </summary>
        ObjectId BlockTableRecord { get; set; }
        /// <summary>
        /// The insertion point for the block reference.
        /// </summary>
        CadPoint3D Position { get; set; }
        /// <summary>
        /// The scale factors to be applied to the block reference when inserting.
        /// </summary>
        GeScale3D ScaleFactors { get; set; }
        /// <summary>
        /// The rotation angle to be applied to the block reference when inserting.
        /// </summary>
        double Rotation { get; set; }
        /// <summary>
        /// The normal for this block reference.
        /// </summary>
        CadVector3D Normal { get; set; }
        /// <summary>
        /// Block transformation matrix that maps from this database
        /// entity's space into world space.
        /// </summary>
        CadMatrix3D BlockTransform { get; set; }
        /// <summary>
        /// Returns the origin and planar normal of the specified database.
        /// </summary>
        /// <param name="planarity">A <see cref="Planarity"/> indicating whether to get planar or non-planar data.</param>
        CadPlane GetPlane(Planarity planarity);
        /// <summary>
        /// Returns new <see cref="IDbAttribute"/> <see cref="CadDbEntryBase{T}"/> allocator.
        /// </summary>
        /// <typeparam name="T">Type of <see cref="IDbAttribute"/> to allocate entry for.</typeparam>
        [NotNull, MustUseReturnValue]
        CadDbEntryBase<T> NewEntry<T>() where T : class, IDbAttribute;
        /// <summary>
        /// Opens the <see cref="IDbSequenceEnd"/> related to this block reference.
        /// </summary>
        /// <param name="openMode">Open Mode.</param>
        [NotNull]
        IDbSequenceEnd OpenSequenceEnd(OpenMode openMode);
        /// <summary>
        /// Allows the client to iterate through the AttributeReferences of the given BlockReference.
        /// </summary>
        [NotNull]
        IDbObjectEnumerable AttributeIterator();
        /// <summary>
        /// Returns the treatment this object should receive when exploded.
        /// </summary>
        bool TreatAsAcDbBlockRefForExplode();
        /// <summary>
        /// Returns the geometric extents of the objects in this block reference.
        /// This extents does the best effort to fit the objects that have no spatial extents (e.g. <see cref="IDbPoint"/>).
        /// </summary>
        /// <param name="parentXform">Transformation of the enclosing block.</param>
        DbExtents GeomExtentsBestFit(CadMatrix3D parentXform);
        /// <summary>
        /// Explodes this block's objects into owner space.
        /// </summary>
        void ExplodeToOwnerSpace();
        /// <summary>
        /// Sets the given filter as a spatial filter for this block instance.
        /// </summary>
        ObjectId SetSpatialFilter([NotNull] SpatialFilterDefinition definition, bool enabled = true);
        /// <summary>
        /// Get the spatial filter filterId for this block instance
        /// </summary>
        ObjectId SpatialFilterId();
    }

    /// <summary>
    /// Marked implicitly used with members so code analysis does not report this interface or its
    /// members as unused. It combines the public contract with ICadDbObjectInternal.
    /// </summary>
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IDbBlockReferenceInternal : IDbBlockReference, ICadDbObjectInternal
    {
    }
}
