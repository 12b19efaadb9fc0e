using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when a document switch is attempted when the AutoCAD system variable FILEDIA is 0.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class DocumentSwitchDisabledException : Exception
{
    public DocumentSwitchDisabledException()
    {
    }
}
