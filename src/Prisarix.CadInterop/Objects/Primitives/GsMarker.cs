/*
 * Identifies a graphics-system marker by a major and a minor IntPtr value. Equality, both
 * operators and the hash use only Major, so markers (5, 0) and (5, 7) are equal and hash the same.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public readonly struct GsMarker : IEquatable<GsMarker>
    {
        /// <summary>
        /// The public constructor passes major to ThrowIf.Argument.IsIntPtrZero before storing it
        /// and always sets Minor to zero. The internal constructor accepts any pair.
        /// </summary>
        public GsMarker(IntPtr major)
        {
            ThrowIf.Argument.IsIntPtrZero(major, nameof (major));
            
            Major = major;
            Minor = IntPtr.Zero;
        }

        internal GsMarker(IntPtr major, IntPtr minor)
        {
            Major = major;
            Minor = minor;
        }

        internal IntPtr Major { get; }

        internal IntPtr Minor { get; }

        public static bool operator ==(GsMarker left, GsMarker right)
        {
            return left.Major.Equals(right.Major);
        }

        public static bool operator !=(GsMarker left, GsMarker right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return $"{nameof (Major)}: {Major}, {nameof (Minor)}: {Minor}";
        }

        public bool Equals(GsMarker other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is GsMarker other && Equals(other);
        }

        public override int GetHashCode()
        {
            return Major.GetHashCode();
        }
    }
}
