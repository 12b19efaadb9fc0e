/*
 * Holds a 64-bit handle value that only this assembly can set or read back.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public readonly struct DbHandle
    {
        internal DbHandle(ulong value)
        {
            Value = value;
        }

        internal ulong Value { get; }
    }
}
