/*
 * Declares a spatial filter whose clip definition is set together with an enabled flag and read
 * back with that flag. It also exposes clip space to world and original inverse block transform
 * matrices.
 */
namespace Prisarix.CadInterop.Objects.Primitives;

using JetBrains.Annotations;

[PublicAPI]
public interface IDbSpatialFilter : IDbFilter
{
    void SetDefinition([NotNull] SpatialFilterDefinition definition, bool enabled);

    [NotNull]
    SpatialFilterDefinition GetDefinition(out bool enabled);

    CadMatrix3D GetClipSpaceToWcsMatrix();

    CadMatrix3D GetOriginalInverseBlockXform();
}
