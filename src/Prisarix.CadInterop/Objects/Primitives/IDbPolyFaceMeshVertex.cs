/*
 * Declares a polyface mesh vertex with a settable 3D position, plus an empty internal counterpart
 * joined to the internal object contract.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbPolyFaceMeshVertex : IDbVertex
{
    CadPoint3D Position { get; set; }
}

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbPolyFaceMeshVertexInternal : IDbPolyFaceMeshVertex, ICadDbObjectInternal
{
}
