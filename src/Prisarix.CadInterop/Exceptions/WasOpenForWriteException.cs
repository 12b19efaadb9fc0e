using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when trying to downgrade an object or record from <see cref="OpenMode.ForWrite"/>
/// to <see cref="OpenMode.ForRead" />. Use <see cref="CadDbEntityBase.HandOverTo"/> or
/// <see cref="CadDbEntityBase.SwapIdWith"/>
/// instead.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class WasOpenForWriteException : Exception
{
    /// <summary>
    /// Parameterless only; it carries no message naming the object or record involved.
    /// </summary>
    public WasOpenForWriteException()
    {
    }
}
