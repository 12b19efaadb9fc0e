/*
 * Internal registrator fixed to IEditorReactor, with no members of its own.
 */
namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    interface IEditorReactorRegistrator : IApplicationReactorRegistrator<IEditorReactor>
    {
    }
}
