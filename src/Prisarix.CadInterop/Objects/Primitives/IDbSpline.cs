namespace Prisarix.CadInterop.Objects.Primitives;

using JetBrains.Annotations;

/// <summary>
/// Counts and indices here are int, unlike the uint indices of IDbPolyline. A negative index
/// therefore compiles, and handling it is left to the implementation.
/// </summary>
[PublicAPI]
public interface IDbSpline : IDbCurve
{
    bool IsNull { get; }

    bool IsRational { get; }

    /// <summary>
    /// Degree is read-only. It changes through ElevateDegree, SetFitData or SetNurbsData.
    /// </summary>
    int Degree { get; }

    int NumControlPoints { get; }

    int NumFitPoints { get; }

    /// <summary>
    /// The fit tolerance associated with the current fit points.
    ///  If the spline is of type kFitView, this property will
    ///  return 0.0 if no points are present. If the spline is of
    ///  type kCubicBspline or kQuadBspline this property
    ///  will return 0.0 always.
    /// </summary>
    double FitTolerance { get; set; }

    bool HasFitData { get; }

    SplineType Type { get; set; }

    void ElevateDegree(int newDegree);

    CadPoint3D GetControlPointAt(int index);

    void SetControlPointAt(int index, CadPoint3D point);

    CadPoint3D GetFitPointAt(int index);

    void SetFitPointAt(int index, CadPoint3D point);

    void InsertFitPointAt(int index, CadPoint3D point);

    void RemoveFitPointAt(int index);

    void GetFitTangents(out CadVector3D startTangent, out CadVector3D endTangent);

    void SetFitTangents(CadVector3D startTangent, CadVector3D endTangent);

    void GetFitData([NotNull] out CadPoint3D[] fitPoints,
        out int degree, out double fitTolerance, out bool tangentsExist,
        out CadVector3D startTangent, out CadVector3D endTangent);

    void SetFitData([NotNull] CadPoint3D[] fitPoints,
        int degree, double fitTolerance,
        CadVector3D startTangent, CadVector3D endTangent);

    /// <summary>
    /// This overload returns the same fit data as the one above, in a different order, and adds
    /// knotParam.
    /// </summary>
    void GetFitData([NotNull] out CadPoint3D[] fitPoints,
        out bool tangentsExist, out CadVector3D startTangent, out CadVector3D endTangent,
        out KnotParametrization knotParam, out int degree, out double fitTolerance);

    /// <summary>
    /// Only this overload defaults degree to 3 and fitTolerance to 0.0. The first SetFitData
    /// requires both.
    /// </summary>
    void SetFitData([NotNull] CadPoint3D[] fitPoints,
        CadVector3D startTangent, CadVector3D endTangent,
        KnotParametrization knotParam, int degree = 3, double fitTolerance = 0.0);

    void PurgeFitData();

    /// <summary>
    /// Updates the fit data to be consistent with the spline parametrization,
    /// i.e. control points, weights and knots.
    /// </summary>
    /// <remarks>
    /// This method always creates an internal copy of the current fit point, even if the objects internal
    /// repsentation of fit data is not invalid. Therefore it makes sence to call this method only against
    /// already open object with fit points and control points that disagree.
    /// </remarks>
    void UpdateFitData();

    /// <summary>
    /// Tolerances come back as arrays here but are passed as single values to SetNurbsData. A round
    /// trip has to reduce each array to one value.
    /// </summary>
    void GetNurbsData(out int degree, out bool rational,
        out bool closed, out bool periodic,
        [NotNull] out CadPoint3D[] controlPoints, [NotNull] out double[] knots, [NotNull] out double[] weights,
        [NotNull] out double[] controlPtTol, [NotNull] out double[] knotTol);

    void SetNurbsData(int degree, bool rational,
        bool closed, bool periodic,
        [NotNull] CadPoint3D[] controlPoints, [NotNull] double[] knots, [NotNull] double[] weights,
        double controlPtTol = 0.0, double knotTol = 0.0);

    double WeightAt(int index);

    void SetWeightAt(int index, double weight);

    void InsertKnot(double param);

    /// <summary>
    /// The default weight of 1.0 equals the weight every control point of a non-rational spline
    /// carries.
    /// </summary>
    void InsertControlPointAt(double knotParam, CadPoint3D ctrlPt, double weight = 1.0);

    void RemoveControlPointAt(int index);

    void ModifyPositionAndTangent(double param, CadPoint3D point, CadVector3D deriv);
}

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbSplineInternal : IDbSpline, ICadDbObjectInternal
{
}
