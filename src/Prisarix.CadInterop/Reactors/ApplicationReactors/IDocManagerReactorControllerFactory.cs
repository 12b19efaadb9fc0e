/*
 * Create returns a non-null internal document manager reactor controller.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    interface IDocManagerReactorControllerFactory
    {
        [NotNull]
        IDocManagerReactorControllerInternal Create();
    }
}
