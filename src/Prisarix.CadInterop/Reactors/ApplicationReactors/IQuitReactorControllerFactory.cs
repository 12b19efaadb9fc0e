/*
 * Create returns a non-null internal quit reactor controller.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    interface IQuitReactorControllerFactory
    {
        [NotNull]
        IQuitReactorControllerInternal Create();
    }
}
