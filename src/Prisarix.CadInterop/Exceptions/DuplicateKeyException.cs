using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when registering a program with a unique string that has already been assigned to
/// another registered program.
/// Thrown when attempting to add a duplicate key to a hash table.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class DuplicateKeyException : Exception
{
    public DuplicateKeyException()
    {
    }
}
