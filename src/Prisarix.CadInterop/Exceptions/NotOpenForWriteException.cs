using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when an object is in <see cref="OpenMode.ForRead" /> mode and attempting to
/// write to that object
/// </summary>
[Serializable]
[PublicAPI]
public sealed class NotOpenForWriteException : Exception
{
    /// <summary>
    /// Parameterless only; it carries no message or inner exception.
    /// </summary>
    public NotOpenForWriteException()
    {
    }
}
