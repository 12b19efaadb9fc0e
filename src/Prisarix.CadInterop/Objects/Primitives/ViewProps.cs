/*
 * Captures the view settings as an immutable value compared field by field: a world-to-eye matrix,
 * the two viewport corners, the PixelInUnitSquare point and a viewport id.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public readonly struct ViewProps : IEquatable<ViewProps>
    {
        public ViewProps(CadMatrix3D worldToEye, CadPoint2D vpLowerLeft, CadPoint2D vpUpperRight, CadPoint2D pixelInUnitSquare, UIntPtr viewPortId)
        {
            WorldToEye = worldToEye;
            VpLowerLeft = vpLowerLeft;
            VpUpperRight = vpUpperRight;
            PixelInUnitSquare = pixelInUnitSquare;
            ViewPortId = viewPortId;
        }

        public CadMatrix3D WorldToEye { get; }
        public CadPoint2D VpLowerLeft { get; }
        public CadPoint2D VpUpperRight { get; }
        public CadPoint2D PixelInUnitSquare { get; }
        public UIntPtr ViewPortId { get; }

        public static bool operator ==(ViewProps left, ViewProps right) => left.Equals(right);

        public static bool operator !=(ViewProps left, ViewProps right) => !(left == right);

        public bool Equals(ViewProps other)
        {
            // Two values are equal only when all five fields are equal. Each field is compared
            // with its own Equals, so the matrix and point types decide how exact that comparison
            // is.
            return WorldToEye.Equals(other.WorldToEye) && VpLowerLeft.Equals(other.VpLowerLeft) && VpUpperRight.Equals(other.VpUpperRight) && PixelInUnitSquare.Equals(other.PixelInUnitSquare) && ViewPortId.Equals(other.ViewPortId);
        }

        public override bool Equals(object obj)
        {
            return obj is ViewProps other && Equals(other);
        }

        public override int GetHashCode()
        {
            // Hashes the same five fields that Equals compares, so equal values always produce
            // equal hashes, as dictionary keys require.
            return HashCode.Combine(WorldToEye, VpLowerLeft, VpUpperRight, PixelInUnitSquare, ViewPortId);
        }
    }
}
