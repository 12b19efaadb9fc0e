using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when one of the unclassified exceptions occurs.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class UnknownException : Exception
{
    /// <inheritdoc />
    public UnknownException([NotNull] string message) : base(message)
    {
        Guard.ThrowIf.Argument.IsNull(message);
    }
}
