using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when an operation is requested that is not allowed for this object, e.g. appending
/// an entity to a block table when in LISP.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class NotAllowedForThisProxyException : Exception
{
    public NotAllowedForThisProxyException()
    {
    }
}
