using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when an attempt is made to open a corrupt drawing - one which was not closed
/// usinng the Close function can cause this exception - but not always, random coincidences
/// will also cause this exception to be generated.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class InvalidDrawingException : Exception
{
    public InvalidDrawingException()
    {
    }
}
