namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A named annotation scale holds a ratio of paper units to drawing units. For example, 1 paper
    /// unit over 50 drawing units gives a Scale of 0.02.
    /// </summary>
    [PublicAPI]
    public interface IDbAnnotationScale : IDbObjectContext
    {
        /// <summary>
        /// The name of the scale object.
        /// </summary>
        [NotNull]
        string Name { get; set; }

        /// <summary>
        /// The unique ID for this annotation scale when saved in its owner object's XDATA
        /// </summary>
        nint UniqueIdentifier { get; }

        /// <summary>
        /// Returns the XDATA application name for this object
        /// </summary>
        [NotNull]
        string CollectionName { get; }

        /// <summary>
        /// The paper units.
        /// </summary>
        double PaperUnits { get; set; }

        /// <summary>
        /// The drawing units.
        /// </summary>
        double DrawingUnits { get; set; }

        /// <summary>
        /// The scale. Returns PaperUnits / DrawingUnits.
        /// </summary>
        double Scale { get; }

        /// <summary>
        /// Flag indicating whether this scale is temporary (dynamically created 
        /// through this API).
        /// </summary>
        bool IsTemporaryScale { get; }

        /// <summary>
        /// Takes an id of the same nint type as UniqueIdentifier.
        /// </summary>
        bool MatchScaleId(nint id);
    }
}
