using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when trying to upgrade an object or record from <see cref="OpenMode.ForRead"/>
/// to <see cref="OpenMode.ForWrite" />.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class WasOpenForReadException : Exception
{
    /// <summary>
    /// Parameterless only; the message is the base Exception default.
    /// </summary>
    public WasOpenForReadException()
    {
    }
}
