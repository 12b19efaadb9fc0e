/*
 * Public contract for a 2D polyline vertex: its type, position, start and end widths, bulge,
 * identifier and a tangent. Tangent holds the value, and the three methods after it read and
 * switch whether the tangent is used.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDb2DVertex :
    ICadDbEntity,
    IDbVertex,
    IGiDrawable

{
    Vertex2DType VertexType { get; set; }

    CadPoint3D Position { get; set; }

    double StartWidth { get; set; }

    double EndWidth { get; set; }

    double Bulge { get; set; }

    int VertexIdentifier { get; set; }

    double Tangent { get; set; }

    bool IsTangentUsed();

    void UseTangent();

    void IgnoreTangent();
}
