using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when an attempt is made to use a feature that is not applicable for the specified
/// hardware configuration. e.g. getting the position of the cursor from a 2DPad.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class NotApplicableException : Exception
{
    public NotApplicableException()
    {
    }
}
