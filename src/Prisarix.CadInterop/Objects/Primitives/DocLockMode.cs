/*
 * Document lock modes; None is zero, and ICadDocument.Lock uses Write as its default argument.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public enum DocLockMode
{
    None,

    AutoWrite,

    NotLocked,

    Write,

    ProtectedAutoWrite,

    Read,

    XWrite
}
