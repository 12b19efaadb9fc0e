/*
 * Declares a multiline entity: a chain of vertices in the plane given by Normal, drawn with the
 * style that Style references by ObjectId and scaled by Scale. Vertices are added one at a time
 * with AppendSeg. The only removal is RemoveLastSeg, and every other vertex access goes through an
 * index: position, axis, miter and segment parameters.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.MLine;

[PublicAPI]
public interface IDbMLine : ICadDbEntity
{
    ObjectId Style { get; set; }
    /// <summary>
    /// Justification is typed as char rather than as an enum, so no value names are defined here.
    /// </summary>
    char Justification { get; set; }
    double Scale { get; set; }
    CadVector3D Normal { get; set; }
    bool ClosedMLine { get; set; }
    bool SuppressStartCaps { get; set; }
    bool SuppressEndCaps { get; set; }

    int NumVertices { get; }

    void AppendSeg(CadPoint3D newVertex);
    CadPoint3D RemoveLastSeg();
    void MoveVertexAt(int index, CadPoint3D newPosition);
    int Element(CadPoint3D point);

    CadPoint3D VertexAt(int index);
    CadVector3D AxisAt(int index);
    CadVector3D MiterAt(int index);

    [NotNull, ItemNotNull]
    MLineSegment[] GetParametersAt(int index);
    void SetParametersAt(int index, [NotNull, ItemNotNull] MLineSegment[] @params);
    /// <summary>
    /// The two overloads differ only by an explicit normal, and both default excludeCaps to false.
    /// </summary>
    CadPoint3D GetClosestPointTo(CadPoint3D givenPoint, bool extend, bool excludeCaps = false);
    CadPoint3D GetClosestPointTo(CadPoint3D givenPoint, CadVector3D normal, bool extend, bool excludeCaps = false);
    CadPlane GetPlane();
}
