using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when an operation requires a database and one is not supplied
/// </summary>
[Serializable]
[PublicAPI]
public sealed class NoDatabaseException : Exception
{
    public NoDatabaseException()
    {
    }
}
