/*
 * Public type adds nothing to ICadDbEntity; the internal counterpart also takes
 * ICadDbObjectInternal.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbSurface : ICadDbEntity
{
}

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbSurfaceInternal : IDbSurface, ICadDbObjectInternal
{
}
