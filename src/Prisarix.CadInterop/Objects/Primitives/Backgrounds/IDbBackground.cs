/*
 * Database background object that is drawable itself and can also return a separate, non-null
 * drawable.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Backgrounds
{
    [PublicAPI]
    public interface IDbBackground : ICadDbObject, IGiDrawable
    {
        [NotNull]
        IGiDrawable Drawable();
    }
}
