using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when an invalid input to a function has been specified.
/// Distinguished from <see cref="NotApplicableException" />.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class InvalidInputException : Exception
{
    public InvalidInputException()
    {
    }
}
