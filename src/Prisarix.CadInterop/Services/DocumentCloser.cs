/*
 * Closes the host document behind a cookie after a null check; the struct holds no state, so its
 * Dispose has nothing to do.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    [PublicAPI]
    public readonly ref struct DocumentCloser
    {
        public void CloseDocument([NotNull] CadDocumentCookie cadDocument)
        {
            Guard.ThrowIf.Argument.IsNull(cadDocument, nameof(cadDocument));
            cadDocument.Document.Close();
        }


        internal void Dispose()
        {
        }
    }
}
