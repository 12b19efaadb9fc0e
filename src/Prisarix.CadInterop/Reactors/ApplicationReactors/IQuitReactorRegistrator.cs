/*
 * Internal registrator fixed to IQuitReactor, with no members of its own.
 */
namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    interface IQuitReactorRegistrator : IApplicationReactorRegistrator<IQuitReactor>
    {
    }
}
