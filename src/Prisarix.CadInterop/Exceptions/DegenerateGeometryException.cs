using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when doing comparison operations on null geometric entities or entities without
/// bounding boxes defined.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class DegenerateGeometryException : Exception
{
    public DegenerateGeometryException()
    {
    }
}
