/*
 * Public serializable exception with only a parameterless constructor, carrying nothing beyond the
 * base Exception.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Unused
/// </summary>
[Serializable]
[PublicAPI]
public sealed class OutOfMemoryException : Exception
{
    public OutOfMemoryException()
    {
    }
}
