using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when trying to attempt to access data from a drawings that has been closed.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class DocumentWasClosedException : Exception
{
    public DocumentWasClosedException()
    {
    }
}
