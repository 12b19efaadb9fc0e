/*
 * Immutable plane made of an origin point and a normal vector, stored as passed without
 * normalizing; spans of it are pinned and passed by pointer for planar clipping.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public readonly struct CadPlane
    {
        public CadPlane(CadPoint3D origin, CadVector3D normal)
        {
            Origin = origin;
            Normal = normal;
        }

        public CadPoint3D Origin { get; }
        
        public CadVector3D Normal { get; }
    }
}
