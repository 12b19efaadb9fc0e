using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when attempting to access an index which is out of bounds.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class InvalidIndexException : Exception
{
    public InvalidIndexException()
    {
    }
}
