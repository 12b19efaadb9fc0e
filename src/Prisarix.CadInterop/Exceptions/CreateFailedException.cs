using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when a drawing could not be created from an existing file.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class CreateFailedException : Exception
{
    public CreateFailedException()
    {
    }
}
