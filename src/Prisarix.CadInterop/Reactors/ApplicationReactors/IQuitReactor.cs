/*
 * Quit reactor whose BeginQuit receives a non-null controller that exposes Veto.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    [PublicAPI]
    public interface IQuitReactor : IApplicationReactor
    {
        void BeginQuit([NotNull] IQuitReactorController quitReactorController);
    }
}
