using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when a WIN32 API call (e.g CopyFile) fails
/// </summary>
[Serializable]
[PublicAPI]
public sealed class WinAPIException : Exception
{
    /// <inheritdoc />
    public WinAPIException(string message) : base(message)
    {
    }
}
