using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when an object is expected to be an entity, but is not.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class NotAnEntityException : Exception
{
    public NotAnEntityException()
    {
    }
}
