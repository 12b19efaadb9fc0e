using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when an invalid axis specified; e.g. vector which is null,colinear or skewed.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class InvalidAxisException : Exception
{
    public InvalidAxisException()
    {
    }
}
