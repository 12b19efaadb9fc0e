using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when trying to upgrade an object or record from <see cref="CadOpenMode.KForRead"/>
/// to <see cref="CadOpenMode.KForWrite" />.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class WasOpenForReadException : Exception
{
    public WasOpenForReadException()
    {
    }
}
