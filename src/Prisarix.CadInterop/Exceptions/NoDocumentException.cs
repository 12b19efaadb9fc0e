using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when an operation required a document context and none is supplied
/// </summary>
[Serializable]
[PublicAPI]
public sealed class NoDocumentException : Exception
{
    public NoDocumentException()
    {
    }
}
