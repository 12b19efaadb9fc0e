using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when an object is not open for read and attempting to read from that object
/// </summary>
[Serializable]
[PublicAPI]
public sealed class NotOpenForReadException : Exception
{
    public NotOpenForReadException()
    {
    }
}
