/*
 * Stack-only wrapper that forwards each call straight to an IGiViewport. Being a readonly ref
 * struct, it cannot be boxed, stored in a class field or captured by a lambda, so it cannot
 * outlive the call that received it.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public readonly ref struct GiViewport
    {
        [NotNull]
        private readonly IGiViewport _viewport;

        /// <summary>
        /// Stores the viewport reference as passed.
        /// </summary>
        public GiViewport([NotNull]IGiViewport viewport)
        {
            _viewport = viewport;
        }
        
        public CadMatrix3D GetModelToEyeTransform() => _viewport.GetModelToEyeTransform();

        public CadMatrix3D GetEyeToModelTransform() => _viewport.GetEyeToModelTransform();
        
        public CadMatrix3D GetWorldToEyeTransform() => _viewport.GetWorldToEyeTransform();
        
        public CadMatrix3D GetEyeToWorldTransform() => _viewport.GetEyeToWorldTransform();

        public bool IsPerspective() => _viewport.IsPerspective();

        /// <summary>
        /// Both perspective methods rewrite the point in place through ref and return a bool from
        /// the viewport.
        /// </summary>
        public bool DoPerspective(ref CadPoint3D point) => _viewport.DoPerspective(ref point);

        public bool DoInversePerspective(ref CadPoint3D point) => _viewport.DoInversePerspective(ref point);

        public CadPoint2D GetNumPixelsInUnitSquare(CadPoint3D point, bool usePerspective) => 
            _viewport.GetNumPixelsInUnitSquare(point, usePerspective);

        public CadPoint3D GetCameraLocation() => _viewport.GetCameraLocation();

        public CadPoint3D GetCameraTarget() => _viewport.GetCameraTarget();

        public CadVector3D GetCameraUpVector() => _viewport.GetCameraUpVector();

        public CadVector3D ViewDirection() => _viewport.ViewDirection();

        public nuint ViewportId() => _viewport.ViewportId();

        public short AcadWindowId() => _viewport.AcadWindowId();
        
        /// <summary>
        /// Both corners come back through out parameters.
        /// </summary>
        public void GetViewportDcCorners(out CadPoint2D lowerLeft, out CadPoint2D upperRight) => 
            _viewport.GetViewportDcCorners(out lowerLeft, out upperRight);

        /// <summary>
        /// Returns the viewport's bool and fills both clip flags and both distances through out
        /// parameters.
        /// </summary>
        public bool GetFrontAndBackClipValues(out bool clipFront, out bool clipBack, out double front, out double back) =>
            _viewport.GetFrontAndBackClipValues(out clipFront, out clipBack, out front, out back);

        public double LineTypeScaleMultiplier() => _viewport.LineTypeScaleMultiplier();

        public double LineTypeGenerationCriteria() => _viewport.LineTypeGenerationCriteria();

        public bool LayerVisible(ObjectId layerId) => _viewport.LayerVisible(layerId);
    }
}
