/*
 * Gives drawing code the sub-entity traits and the drawing context, both through methods annotated
 * never to return null.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IGiCommonDraw
{
    [NotNull]
    IGiSubEntityTraits SubEntityTraits();

    [NotNull]
    IGiContext Context();
}
