/*
 * The three-dimensional counterpart of CadVector2D: an immutable vector of doubles with zero and
 * X, Y and Z unit instances, and value equality in which all three components must match.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public readonly struct CadVector3D: IEquatable<CadVector3D>
    {
        /// <summary>
        /// Zero and the axis vectors are created once, when the type is first used.
        /// </summary>
        public static CadVector3D Zero { get; } = new CadVector3D(0, 0, 0);
     
        public static CadVector3D XAxis { get; } =new CadVector3D(1, 0, 0);
     
        public static CadVector3D YAxis { get; } = new CadVector3D(0, 1, 0);

        public static CadVector3D ZAxis { get; } = new CadVector3D(0, 0, 1);

        public CadVector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }

        public override string ToString()
        {
            return $"X: {X}, Y: {Y}, Z: {Z}";
        }

        /// <summary>
        /// Each component is compared exactly through double.Equals, with no tolerance, so (1, 0,
        /// 1e-16) is not equal to XAxis. NaN components count as equal to NaN.
        /// </summary>
        public bool Equals(CadVector3D other)
        {
            return X.Equals(other.X) 
                   && Y.Equals(other.Y) 
                   && Z.Equals(other.Z);
        }

        public override bool Equals(object obj)
        {
            return obj is CadVector3D other && Equals(other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(X, Y, Z);
        }

        public static bool operator ==(CadVector3D left, CadVector3D right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(CadVector3D left, CadVector3D right)
        {
            return !(left == right);
        }
    }
}
