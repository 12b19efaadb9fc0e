/*
 * Pops a geometry's clip boundary on disposal: freeing its managed resources calls PopClipBoundary
 * on the geometry given at construction, which must not be null.
 */
using JetBrains.Annotations;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Objects.Primitives
{
    internal sealed class ClipBoundaryCookie: Disposable
    {
        private readonly IGiGeometry _geometry;
        
        internal ClipBoundaryCookie([NotNull] IGiGeometry geometry)
        {
            ThrowIf.Argument.IsNull(geometry, nameof (geometry));
            
            _geometry = geometry;
        }

        protected override void FreeManagedResources() => _geometry.PopClipBoundary();
    }
}
