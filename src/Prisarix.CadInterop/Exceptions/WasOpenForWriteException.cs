using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when trying to downgrade an object or record from <see cref="CadOpenMode.KForWrite"/>
/// to <see cref="CadOpenMode.KForRead" />. Use <see cref="CadDbEntityBase.HandOverTo"/> or
/// <see cref="CadDbEntityBase.Swap"/>
/// instead.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class WasOpenForWriteException : Exception
{
    public WasOpenForWriteException()
    {
    }
}
