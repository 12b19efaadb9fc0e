/*
 * WorkWith maps a non-null document to a non-null current-document cookie, and MustUseReturnValue
 * flags callers that drop it.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    interface ICurrentDocumentSwitcher
    {
        [MustUseReturnValue]
        [NotNull]
        ICurrentDocumentCookie WorkWith([NotNull] ICadDocument document);
    }
}
