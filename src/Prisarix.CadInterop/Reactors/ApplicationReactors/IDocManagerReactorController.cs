/*
 * Passed to DocumentLockModeChanged so that a reactor can call Veto.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    [PublicAPI]
    public interface IDocManagerReactorController
    {
        void Veto();
    }

}
