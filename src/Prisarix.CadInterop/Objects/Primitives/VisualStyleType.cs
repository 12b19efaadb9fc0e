/*
 * Three visual style kinds numbered 0 to 2, with Full as the default value.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public enum VisualStyleType
    {
        Full = 0,

        Face = 1,

        Edge = 2 
    }
}
