/*
 * An immutable two-component vector of doubles with value equality, plus shared zero and unit-axis
 * instances. Equality, hashing and both operators all go through the component-wise Equals.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public readonly struct CadVector2D : IEquatable<CadVector2D>
    {
        /// <summary>
        /// Built once when the type is first used; because the struct is readonly, each read hands
        /// out an equal copy.
        /// </summary>
        public static CadVector2D Zero { get; } = new CadVector2D(0, 0);
     
        public static CadVector2D XAxis { get; } = new CadVector2D(1, 0);
     
        public static CadVector2D YAxis { get; } = new CadVector2D(0, 1);

        public CadVector2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }

        public double Y { get; }

        public override string ToString()
        {
            return $"X: {X}, Y: {Y}";
        }

        /// <summary>
        /// Components are compared exactly with double.Equals, with no tolerance, so 0.1 + 0.2 and
        /// 0.3 count as different. A NaN component equals NaN here, unlike with double's own ==
        /// operator.
        /// </summary>
        public bool Equals(CadVector2D other)
        {
            return X.Equals(other.X) && Y.Equals(other.Y);
        }

        public override bool Equals(object obj)
        {
            return obj is CadVector2D other && Equals(other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(X, Y);
        }

        public static bool operator ==(CadVector2D left, CadVector2D right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(CadVector2D left, CadVector2D right)
        {
            return !(left == right);
        }
    }
}
