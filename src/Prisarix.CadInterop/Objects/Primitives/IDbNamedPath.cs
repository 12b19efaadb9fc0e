/*
 * Declares a named path object whose geometry is read as a 3D curve.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbNamedPath : ICadDbObject
{
    [NotNull]
    IGeCurve3D GetGeometry();
}
