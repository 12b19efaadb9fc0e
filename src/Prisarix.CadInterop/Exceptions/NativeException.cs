using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when one of the unclassified exceptions occurs.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class NativeException : Exception
{
    /// <inheritdoc />
    public NativeException(string message) : base(message)
    {
    }
}
