/*
 * Declares a polygon mesh vertex with a settable 3D position and a query for its vertex type. An
 * empty internal counterpart joins it to the internal object contract.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbPolygonMeshVertex : IDbVertex
{
    Vertex3DType VertexType();

    CadPoint3D Position { get; set; }
}

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbPolygonMeshVertexInternal : IDbPolygonMeshVertex, ICadDbObjectInternal
{
}
