/*
 * Two-state visibility where Invisible is 0, so default(Visibility) is Invisible.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public enum Visibility
    {
        Invisible = 0,
        Visible = 1
    }
}
