using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives.Boundary;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public enum Visibility
    {
        Invisible = 0,
        Visible = 1
    }
}
