using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when changing state requires obtaining a lock.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class LockViolationException : Exception
{
    public LockViolationException()
    {
    }
}
