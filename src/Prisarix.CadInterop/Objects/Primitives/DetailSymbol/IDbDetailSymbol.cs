/*
 * Defines the three boundary shapes a detail symbol can have and a read-only view of such a
 * symbol: its boundary, model-edge style, origin and direction, the owning and detail view scales,
 * and the identifier position.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.DetailSymbol
{
    [PublicAPI]
    public enum BoundaryType
    {
        CircularBoundary = 0,

        RectangularBoundary = 1,

        CustomBoundary = 2
    }

    [PublicAPI]
    public interface IDbDetailSymbol : IDbViewSymbol
    {
        BoundaryType BoundaryType { get; }

        ModelEdge ModelEdgeType { get; }

        CadPoint3D Origin { get; }

        CadVector3D Direction { get; }

        CadVector2D BoundarySize { get; }

        CadPoint3D ModelEdgeOrigin { get; }

        double OwningViewScale { get; }

        double DetailViewScale { get; }

        CadVector3D ModelEdgeDirection { get; }

        CadPoint3D IdentifierPosition { get; }

        /// <summary>
        /// Takes an OverriddenProperty value and reports whether that property is overridden on
        /// this symbol.
        /// </summary>
        bool IsOverriddenProperty(OverriddenProperty property);

        bool DisplayIdentifier();
    }
}
