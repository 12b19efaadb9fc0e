/*
 * Cross-reference states numbered 0 to 5; NotAnXref is 0, so it is the enum's default value.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public enum XrefStatus
    {
        NotAnXref = 0,

        Resolved = 1,

        Unloaded = 2,

        Unreferenced = 3,

        FileNotFound = 4,

        Unresolved = 5

    }
}
