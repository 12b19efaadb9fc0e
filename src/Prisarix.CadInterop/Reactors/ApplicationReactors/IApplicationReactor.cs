using JetBrains.Annotations;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    /// <summary>
    /// Base of the application reactors that plug-ins registrate
    /// </summary>
    [PublicAPI]
    public interface IApplicationReactor
    {
    }

    /// <summary>
    /// Contravariant in T, so a registrator for a base reactor type also serves derived ones.
    /// </summary>
    [PublicAPI]
    public interface IApplicationReactorRegistrator<in T>
        where T : class, IApplicationReactor
    {
        void Registrate([NotNull] T reactor);

        void Unregistrate([NotNull] T reactor);
    }
}
