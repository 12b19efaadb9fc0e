/*
 * Public contract for a 2D polyline curve: its type, default widths, thickness, normal and
 * elevation, opening and closing, linetype generation, and the Straighten, SplineFit and CurveFit
 * reshaping calls. Vertices are created through NewEntry<T>, where T must be an IDb2DVertex,
 * walked through VertexIterator and placed with VertexPosition, and the sequence end is opened
 * with OpenSequenceEnd.
 */
using Prisarix.CadInterop.Objects.Primitives.Entries;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDb2DPolyline :
    IDbCurve

{
    Poly2DType PolyType { get; set; }

    double DefaultStartWidth { get; set; }

    double DefaultEndWidth { get; set; }

    double Thickness { get; set; }

    CadVector3D Normal { get; set; }

    double Elevation { get; set; }

    void ConvertToPolyType(Poly2DType newValue);

    void MakeClosed();

    void MakeOpen();

    bool IsLineTypeGenerationOn();

    void SetLineTypeGenerationOn();

    void SetLineTypeGenerationOff();

    void Straighten();

    void SplineFit();

    /// <summary>
    /// This overload picks the spline type and segment count; the parameterless one takes neither.
    /// </summary>
    void SplineFit(Poly2DType splineType, short splineSegments);

    void CurveFit();

    /// <summary>
    /// MustUseReturnValue makes analyzers warn when a caller drops the returned entry.
    /// </summary>
    [MustUseReturnValue]
    [NotNull]
    CadDbEntryBase<T> NewEntry<T>()
        where T : class, IDb2DVertex;

    /// <summary>
    /// Opens the Db2dPolyline's end sequence object for output.
    /// </summary>
    [NotNull]
    IDbSequenceEnd OpenSequenceEnd(OpenMode openMode);

    [NotNull]
    IDbObjectEnumerable VertexIterator();

    CadPoint3D VertexPosition([NotNull] IDb2DVertex vertex);
}

/// <summary>
/// Adds no members of its own; it joins the public contract with ICadDbObjectInternal for use
/// inside the assembly.
/// </summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDb2DPolylineInternal : IDb2DPolyline, ICadDbObjectInternal
{
}
