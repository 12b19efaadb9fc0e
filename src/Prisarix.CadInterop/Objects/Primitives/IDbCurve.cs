using System.Runtime.CompilerServices;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// <para>This class represents a curve in 2 or 3 dimensional space.</para>
    /// </summary>
    [PublicAPI]
    public interface IDbCurve : ICadDbEntity
    {
        /// <summary>
        /// Returns true iff <see cref="IDbCurve"/> is closed.
        /// </summary>
        bool IsClosed();

        /// <summary>
        /// Returns true iff <see cref="IDbCurve"/> is periodic.
        /// </summary>
        bool IsPeriodic();

        /// <summary>
        /// Returns the start parameter of the <see cref="IDbCurve"/>.
        /// </summary>
        double GetStartParam();

        /// <summary>
        /// Returns the end parameter of the <see cref="IDbCurve"/>.
        /// </summary>
        double GetEndParam();

        /// <summary>
        /// Returns the start point of the <see cref="IDbCurve"/>.
        /// </summary>
        CadPoint3D GetStartPoint();

        /// <summary>
        /// Returns the end point of the <see cref="IDbCurve"/>.
        /// </summary>
        CadPoint3D GetEndPoint();

        /// <summary>
        /// Returns the point on the <see cref="IDbCurve"/> corresponding to the given curve parameter.
        /// </summary>
        CadPoint3D GetPointAtParam(double param);

        /// <summary>
        /// Returns the parameter on the <see cref="IDbCurve"/> corresponding to the given point.
        /// If <see cref="CadPoint3D"/> is not on the curve, return the parameter corresponding to the closest point on the curve.
        /// </summary>
        double GetParamAtPoint(CadPoint3D point);

        /// <summary>
        /// Returns the distance from the start point along the <see cref="IDbCurve"/> corresponding to the given curve parameter.
        /// </summary>
        double GetDistAtParam(double param);

        /// <summary>
        /// Returns the parameter corresponding to a given distance along a <see cref="IDbCurve"/>.
        /// </summary>
        double GetParamAtDist(double dist);

        /// <summary>
        /// Returns the distance from the start point along the <see cref="IDbCurve"/> of a given point on this curve.
        /// </summary>
        double GetDistAtPoint(CadPoint3D point);

        /// <summary>
        /// Returns the point on the <see cref="IDbCurve"/> a given distance from the start.
        /// </summary>
        CadPoint3D GetPointAtDist(double dist);

        /// <summary>
        /// Returns the first derivative of the <see cref="IDbCurve"/> at the given curve parameter.
        /// </summary>
        CadVector3D GetFirstDeriv(double param);

        /// <summary>
        /// Returns the first derivative of the <see cref="IDbCurve"/> at the given point.
        /// </summary>
        CadVector3D GetFirstDeriv(CadPoint3D point);

        /// <summary>
        /// Returns the second derivative of the <see cref="IDbCurve"/> at the given curve parameter.  
        /// </summary>
        CadVector3D GetSecondDeriv(double param);

        /// <summary>
        /// Returns the second derivative of the <see cref="IDbCurve"/> at the given point.
        /// </summary>
        CadVector3D GetSecondDeriv(CadPoint3D point);

        /// <summary>
        /// Returns the closest point on the <see cref="IDbCurve"/> to the given point.
        /// </summary>
        /// <param name="givenPnt">Given point.</param>
        /// <param name="extend">True means the projection is on the extended curve.</param>
        CadPoint3D GetClosestPointTo(CadPoint3D givenPnt, bool extend = false);

        /// <summary>
        /// Returns the closest point to the given point from the projection of the <see cref="IDbCurve"/> on a line.
        /// </summary>
        /// <param name="givenPnt">Given point.</param>
        /// <param name="direction">The direction of the curve(or line) to which the <see cref="IDbCurve"/> is projected along.</param>
        /// <param name="extend">True means the projection is on the extended curve.</param>
        CadPoint3D GetClosestPointTo(CadPoint3D givenPnt, CadVector3D direction, bool extend = false);

        /// <summary>
        /// Returns the curve resulting from the orthographic projection of the <see cref="IDbCurve"/> onto the specified plane.
        /// </summary>
        [NotNull]
        IDbCurve GetOrthoProjectedCurve(CadPlane plane);

        /// <summary>
        /// Gets the projected curve.
        /// </summary>
        /// <param name="plane"></param>
        /// <param name="projectedDirection"></param>
        [NotNull]
        IDbCurve GetProjectedCurve(CadPlane plane, CadVector3D projectedDirection);

        /// <summary>
        /// Returns a collection of curves that are offset a distance that is perpendicular to this curve.
        /// The distance may be positive or negative.
        /// The sign of the distance determines which side the resulting curve is built on.
        /// A positive offset is built offset to the left of this curve (for most non-line curve segments a left of the curve).
        /// A negative offset is built off to the right of this curve (for most non-line curve segments a right of the curve).
        /// To determine left and right, visualize yourself walking in the direction of the curve.
        /// When you step off either side of the curve, you are then offset on the left or right side of the curve.
        /// The curve must be approximately planar. NOTE: The curve's start and end points must also be coplanar.
        /// You must erase all the offset curves after you have finished using them.
        /// </summary>
        [NotNull]
        nint[] GetOffsetCurves(double offsetDist);

        /// <summary>
        /// Get offset curves.
        /// </summary>
        [NotNull]
        nint[] GetOffsetCurvesGivenPlaneNormal(CadVector3D normal, double offsetDist);


        /// <summary>
        /// Gets the spline encapsulating the geometry that defines this entity.
        /// </summary>
        [NotNull]
        IDbSpline GetSpline();

        /// <summary>
        /// Returns the subcurves defined by splitting the current curve at specified parameters.
        /// Parameters must be increasing and between the start and endparam of the curve
        /// In the case of a periodic curve, it is allowed to pass the full parameter range
        /// (1 period), in which case a closed curve will be returned.
        /// Otherwise, the parameter must always be whithin the start and endparam of the curve.
        /// </summary>
        /// <param name="param">The list of parameters</param>
        [NotNull]
        nint[] GetSplitCurves([NotNull] double[] param);

        /// <summary>
        /// Returns the subcurves defined by splitting
        /// the current curve at the closest projected points from the given space points.
        /// </summary>
        /// <param name="points">The list of points</param>
        [NotNull]
        nint[] GetSplitCurves([NotNull] CadPoint3D[] points);

        /// <summary>
        /// Lengthen the underlying curve so that it passes through a point.
        /// </summary>
        /// <param name="newParam">The u-parameter of the new point in the underlying curve (the knot), this need not be on the receiver.</param>
        void Extend(double newParam);

        /// <summary>
        /// Lengthen the underlying curve so that it passes through a point.
        /// </summary>
        /// <param name="extendStart">Whether to extend the start of this curve or the end of this curve to meet the to point.</param>
        /// <param name="toPoint">The end point to extend the underlying curve to. Provided point need not be on this curve.</param>
        void Extend(bool extendStart, CadPoint3D toPoint);

        /// <summary>
        /// Returns an area, not a length. For the length along the curve, use
        /// GetDistAtParam(GetEndParam()), since distances are measured from the start point.
        /// </summary>
        double GetArea();

        /// <summary>
        /// Reverses the direction of the curve in place, so the start and end points swap. Distance
        /// queries measure from the start point, so afterwards they count from the other end. Left
        /// and right for GetOffsetCurves are judged by walking in the curve's direction, so a
        /// positive offset distance now builds on the opposite side.
        /// </summary>
        void ReverseCurve();
    }
}
