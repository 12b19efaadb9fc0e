/*
 * Minimal drawable contract: identity, persistence, drawable kind, a graphics node, and two calls
 * taking drawable traits or a viewport draw context.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects;

[PublicAPI]
public interface IGiDrawable
{
    bool IsPersistent { get; }
    ObjectId ObjectId { get; }
    DrawableType DrawableType { get; }

    /// <summary>
    /// Settable and marked never null, so assigning null breaks the contract.
    /// </summary>
    [NotNull]
    IGsNode GsNode { get; set; }

    int SetAttributes([NotNull] IGiDrawableTraits traits);

    ushort ViewportDrawLogicalFlags([NotNull] IGiViewportDraw viewportDraw);
}
