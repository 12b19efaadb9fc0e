/*
 * An immutable snapshot holding the current document cookie, which may be null, as it is in a
 * default instance.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public struct ApplicationState
{
    public ApplicationState([CanBeNull] CadDocumentCookie currentDocument)
    {
        CurrentDocument = currentDocument;
    }

    [CanBeNull]
    public CadDocumentCookie CurrentDocument { get; }
}
