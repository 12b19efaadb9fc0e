using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when trying to open an erased object or one that has been deleted.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class WasErasedException : Exception
{
    public WasErasedException()
    {
    }
}
