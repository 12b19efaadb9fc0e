/*
 * Mutable axis-aligned box kept as a minimum and a maximum corner and grown in place. Points and
 * other boxes are folded in with per-axis Math.Min and Math.Max, so the box can only widen, never
 * shrink.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public sealed class DbExtents
    {
        /// <summary>
        /// Builds a fresh instance on every access, so growing one Zero never changes another; both
        /// corners start at the origin, so a box grown from it always holds (0,0,0): adding (2,3,4)
        /// gives Min (0,0,0) and Max (2,3,4).
        /// </summary>
        [NotNull] public static DbExtents Zero => new DbExtents (CadPoint3D.Zero, CadPoint3D.Zero);
     
        /// <summary>
        /// Takes the maximum corner first and the minimum second, the reverse of the usual order.
        /// </summary>
        public DbExtents(CadPoint3D max, CadPoint3D min)
        {
            Max = max;
            Min = min;
        }
        
        public CadPoint3D Max { get; private set; }

        public CadPoint3D Min { get; private set; }

        public void AddPoint(CadPoint3D value)
        {
            var minX = Math.Min(value.X, Min.X);
            var minY = Math.Min (value.Y, Min.Y);
            var minZ = Math.Min (value.Z, Min.Z);
            
            Min = new CadPoint3D (minX, minY, minZ);

            var maxX = Math.Max(value.X, Max.X);
            var maxY = Math.Max(value.Y, Max.Y);
            var maxZ = Math.Max(value.Z, Max.Z);
                
            Max = new CadPoint3D (maxX, maxY, maxZ);           
        }

        /// <summary>
        /// Folding in the two opposite corners of an axis-aligned box is enough to cover every
        /// point inside it.
        /// </summary>
        public void AddExtents([NotNull] DbExtents src)
        {
            ThrowIf.Argument.IsNull(src, nameof (src));
     
            AddPoint(src.Max);
            AddPoint(src.Min);
        }
    }
}
