/*
 * Registers or unregisters an input context reactor on a document's internal input point manager.
 * The struct keeps no state, so the registration lives with the document cookie and Dispose has
 * nothing to do.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.InputContextReactors;

namespace Prisarix.CadInterop.Services
{
    [PublicAPI]
    public readonly ref struct InputContextReactorRegister
    {
        public void AddInputContextReactor(
            [NotNull] CadDocumentCookie document,
            [NotNull] IInputContextReactor inputContextReactor)
        {
            // Both arguments are checked before the document is touched, so a null reactor never
            // reaches the input point manager.
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(inputContextReactor, nameof(inputContextReactor));
            document.InputPointManagerInternal.AddInputContextReactor(inputContextReactor);
        }
        
        public void RemoveInputContextReactor(
            [NotNull] CadDocumentCookie document,
            [NotNull] IInputContextReactor inputContextReactor)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(inputContextReactor, nameof(inputContextReactor));
            // Removal goes to the input point manager of the cookie passed here, so it should be
            // the same document the reactor was added to.
            document.InputPointManagerInternal.RemoveInputContextReactor(inputContextReactor);
        }


        internal void Dispose()
        {
        }
    }
}
