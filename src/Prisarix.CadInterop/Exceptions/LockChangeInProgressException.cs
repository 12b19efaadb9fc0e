using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when an operation is attempting whilst a lock/unlock is in progress.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class LockChangeInProgressException : Exception
{
    public LockChangeInProgressException()
    {
    }
}
