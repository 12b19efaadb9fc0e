using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when deleting a new record which has never been added and occurs in .NET too under
/// the same circumstances.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class PermanentlyErasedException : Exception
{
    public PermanentlyErasedException()
    {
    }
}
