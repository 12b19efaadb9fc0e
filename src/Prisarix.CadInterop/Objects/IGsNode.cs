/*
 * Graphics node exposing its IGiDrawable and a SetDrawableNull call; IGiDrawable.GsNode points the
 * other way.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects;

[PublicAPI]
public interface IGsNode
{
    IGiDrawable Drawable { get; }
    void SetDrawableNull();
}
