using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// Values run explicitly from 0 to 3; Vertex2D is zero, so a default value means a plain
    /// polyline end vertex.
    /// </summary>
    [PublicAPI]
   public enum Vertex2DType
    {
        /// <summary>
        /// Vertice is the end point of a polyline
        /// </summary>
        Vertex2D = 0,

        /// <summary>
        /// Vertice contains a NURBS curve control point.
        /// </summary>
        SplineCtlVertex2D = 1,

        /// <summary>
        /// Vertice contains a NURBS curve point.
        /// </summary>
        SplineFitVertex2D = 2,

        /// <summary>
        /// Vertice contains a curved point from a spline fit polyline.
        /// </summary>
        CurveFitVertex2D = 3
    }
}
