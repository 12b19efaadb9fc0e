/*
 * Internal registrator fixed to IDocManagerReactor, with no members of its own.
 */
namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    interface IDocManagerReactorRegistrator : IApplicationReactorRegistrator<IDocManagerReactor>
    {
    }
}
