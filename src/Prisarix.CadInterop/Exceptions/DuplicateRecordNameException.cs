using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// There is already a named dictionary record of this name.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class DuplicateRecordNameException : Exception
{
    public DuplicateRecordNameException()
    {
    }
}
