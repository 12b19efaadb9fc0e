namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// Holds the break-point references for the one dimension named by DimObjId. GetBreakPointRef
    /// with an index returns only one extension line's references, and without an index it returns
    /// all of them.
    /// </summary>
    [PublicAPI]
    public interface IDbBreakData : ICadDbObject
    {
        /// <summary>
        /// The ID of the Dimension object associated with this BreakData object.
        /// </summary>
        ObjectId DimObjId { get; set; }

        /// <summary>
        /// Add a new BreakPointRef.
        /// </summary>
        void AddBreakPointRef(IDbBreakPointRef ptRef);

        /// <summary>
        /// Returns a list of BreakPointRef for an extension line.
        /// </summary>
        IDbBreakPointRef[] GetBreakPointRef(int lineIndex);

        /// <summary>
        /// Returns an array of all BreakPointRef objects.
        /// </summary>
        IDbBreakPointRef[] GetBreakPointRef();

        /// <summary>
        /// Deletes all BreakPointRef objects.
        /// </summary>
        void DeleteAllBreakPointRefs();

        /// <summary>
        /// Converts an associative dim and breaks into non-associative entities. 
        /// </summary>
        /// <param name="force">If true, removal is mandatory.
        /// If false, removal only happens if the dim is independent.</param>
        void RemoveAssociativity(bool force = true);
    }
}
