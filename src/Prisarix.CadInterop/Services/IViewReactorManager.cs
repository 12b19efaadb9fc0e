/*
 * Adds and removes view reactors; both calls take a non-null IViewReactor.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Reactors.ViewReactor;

namespace Prisarix.CadInterop.Services
{
    interface IViewReactorManager
    {
        void AddViewReactor([NotNull] IViewReactor viewReactor);

        void RemoveViewReactor([NotNull] IViewReactor viewReactor);
    }
}
