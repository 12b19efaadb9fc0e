/*
 * Public contract for a 3D polyline curve. Unlike IDb2DPolyline, it has no widths, thickness,
 * normal, elevation, linetype generation, CurveFit or VertexPosition. Vertices are created with
 * NewEntry<T>, where T must be an IDb3DPolylineVertex, and walked with VertexIterator.
 */
using Prisarix.CadInterop.Objects.Primitives.Entries;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDb3DPolyline :
    IDbCurve

{
    Poly3DType PolyType { get; set; }

    void ConvertToPolyType(Poly3DType newValue);

    void MakeClosed();

    void MakeOpen();

    void Straighten();

    void SplineFit();

    void SplineFit(Poly3DType splineType, short splineSegments);

    [MustUseReturnValue]
    [NotNull]
    CadDbEntryBase<T> NewEntry<T>()
        where T : class, IDb3DPolylineVertex;

    /// <summary>
    /// Opens the Db3dPolyline's end sequence object for output.
    /// </summary>
    [NotNull]
    IDbSequenceEnd OpenSequenceEnd(OpenMode openMode);

    [NotNull]
    IDbObjectEnumerable VertexIterator();
}
