/*
 * Wraps a native pointer for use inside this assembly and rejects a zero pointer when constructed.
 */
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop;

[PublicAPI]
public sealed class CadObjectDescriptor
{
    internal CadObjectDescriptor (nint ptr)
    {
        Guard
            .ThrowIf
            .Argument
            .IsIntPtrZero (ptr, nameof (ptr));

        Ptr = ptr;
    }

    internal nint Ptr { get; }
}
