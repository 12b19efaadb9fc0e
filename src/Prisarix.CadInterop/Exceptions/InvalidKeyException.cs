using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when attempting to register a program with an empty key, or when attempting to
/// lookup a program which is not registered.
/// Does not distinguish between Empty and Null.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class InvalidKeyException : Exception
{
    public InvalidKeyException()
    {
    }
}
