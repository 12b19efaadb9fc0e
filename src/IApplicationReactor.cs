using JetBrains.Annotations;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    [PublicAPI]
    public interface IApplicationReactorRegistrator<in T>
        where T : class, IApplicationReactor
    {
        void Registrate([NotNull] T reactor);

        void Unregistrate([NotNull] T reactor);
    }
}
