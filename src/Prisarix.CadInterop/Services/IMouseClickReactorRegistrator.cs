/*
 * Takes a non-null mouse click reactor to set up, with a matching call to reset it.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Reactors.MouseClickReactor;

namespace Prisarix.CadInterop.Services
{
    interface IMouseClickReactorRegistrator
    {
        void InitializeReactor([NotNull] IMouseClickReactor mouseClickReactor);

        void ResetReactor();
    }
}
