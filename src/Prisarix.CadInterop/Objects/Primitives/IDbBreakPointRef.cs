namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// IntersectWith annotates both out arrays as not null, so callers can read their Length
    /// without first checking for null.
    /// </summary>
    [PublicAPI]
    public interface IDbBreakPointRef : ICadDbObject
    {
        /// <summary>
        /// The BreakPointRef type.
        /// </summary>
        BreakPointType PointType { get; set; }

        /// <summary>
        /// Which extension line point belongs to.
        /// </summary>
        int LineIndex { get; set; }

        /// <summary>
        /// The XYZ point for BreakPointType1 referenced BreakPoint.
        /// </summary>
        CadPoint3D BreakPoint { get; set; }

        /// <summary>
        /// The XYZ point for BreakPointType2 (and some type3) referenced BreakPoint.
        /// </summary>
        CadPoint3D BreakPoint2 { get; set; }


        /// <summary>
        /// The not-null annotation applies in both directions: a read never yields null, and null
        /// must never be assigned.
        /// </summary>
        [NotNull]
        FullSubentityPath BreakPointId { get; set; }

        /// <summary>
        /// Used for associative dimension.
        /// </summary>
        [NotNull]
        ICadDbEntity Subent();

        /// <summary>
        /// Finds the XYZ intersecting points of other entity to a specified dim
        /// extension line and its dim text box.
        /// </summary>
        /// <param name="entity">Entity to intersect.</param>
        /// <param name="points">Intersection points BreakPointTypes 1 and 3.</param>
        /// <param name="textBoxPts">Text Box Intersections for BreakPointType 2
        /// and 3.</param>
        void IntersectWith([NotNull] ICadDbEntity entity,
            [NotNull] out CadPoint3D[] points,
            [NotNull] out CadPoint3D[] textBoxPts);
    }
}
