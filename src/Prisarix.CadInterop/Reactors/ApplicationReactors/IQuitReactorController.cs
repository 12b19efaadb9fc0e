/*
 * Exposes only Veto and is handed to IQuitReactor.BeginQuit.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    [PublicAPI]
    public interface IQuitReactorController
    {
        void Veto();
    }
}
