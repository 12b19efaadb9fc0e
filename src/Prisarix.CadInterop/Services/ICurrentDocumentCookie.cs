using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Keeps a document current until disposed
    /// </summary>
    [PublicAPI]
    public interface ICurrentDocumentCookie : IDisposable
    {
    }
}
