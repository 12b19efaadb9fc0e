/*
 * Extends the common draw interface with the viewport geometry and the viewport being drawn, both
 * annotated non-null.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IGiViewportDraw : IGiCommonDraw
{
    [NotNull]
    IGiViewportGeometry ViewportGeometry();

    [NotNull]
    IGiViewport Viewport();
}
