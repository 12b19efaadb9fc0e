/*
 * Attaches and detaches an object reactor on a specific database object, and both calls take a
 * non-null object and reactor pair.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Reactors.ObjectReactors;

namespace Prisarix.CadInterop.Services
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    interface IDbObjectReactorRegister
    {
        void AddReactor([NotNull] ICadDbObjectReadOnly dbObject, [NotNull] IDbObjectReactor reactor);

        void RemoveReactor([NotNull] ICadDbObjectReadOnly dbObject, [NotNull] IDbObjectReactor reactor);
    }
}
