/*
 * Extends the named path so that its 3D curve geometry can also be replaced.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbPointPath : IDbNamedPath
{
    void SetGeometry([NotNull] IGeCurve3D value);
}
