/*
 * Adds or removes selection set reactors on a given document's selection set manager, checking
 * both arguments for null first.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.SelectionSetReactor;

namespace Prisarix.CadInterop.Services;

[PublicAPI]
public readonly ref struct SelectionSetReactorRegister
{
    public void AddReactor([NotNull] CadDocumentCookie document, [NotNull] ISelectionSetReactor selectionSetReactor)
    {
        Guard.ThrowIf.Argument.IsNull(document);
        Guard.ThrowIf.Argument.IsNull(selectionSetReactor);

        document.SelectionSetManager.AddReactor(selectionSetReactor);
    }

    /// <summary>
    /// The reactor instance to remove is passed explicitly, matching the one given to AddReactor.
    /// </summary>
    public void RemoveReactor([NotNull] CadDocumentCookie document, [NotNull] ISelectionSetReactor selectionSetReactor)
    {
        Guard.ThrowIf.Argument.IsNull(document);
        Guard.ThrowIf.Argument.IsNull(selectionSetReactor);

        document.SelectionSetManager.RemoveReactor(selectionSetReactor);
    }

    /// <summary>
    /// Empty body; nothing is held to release.
    /// </summary>
    internal void Dispose()
    {
    }
}
