/*
 * Takes a non-null idle reactor to set up, with a matching call to reset it.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    interface IOnIdleReactorRegistrator
    {
        void InitializeReactor([NotNull] IOnIdleReactor onIdleReactor);

        void ResetReactor();
    }
}
