/*
 * Marker for a custom object snap: it is given a location and draws itself through a viewport draw
 * context, and both calls receive the CadEnvironment.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.CustomOsnapMode;

[PublicAPI]
public interface IGlyph
{
    void SetLocation(CadEnvironment cadEnvironment, CadPoint3D point);

    void SubViewportDraw(CadEnvironment cadEnvironment, [NotNull] IGiViewportDraw viewportDraw);
}
