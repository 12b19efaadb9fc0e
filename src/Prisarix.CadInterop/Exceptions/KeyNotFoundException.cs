using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when attempting to lookup a program which is not registered, or not seen before.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class KeyNotFoundException : Exception
{
    public KeyNotFoundException()
    {
    }
}
