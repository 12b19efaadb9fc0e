/*
 * Reactor told after deserialization, with one overload for custom database objects and one for
 * custom entities, and each argument is non-null.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.CustomObjects;

namespace Prisarix.CadInterop.Reactors.ObjectReactors
{
    [PublicAPI]
    public interface IDbObjectDeserializationReactor
    {
        void ObjectDeserialized(CadEnvironment cadEnvironment, [NotNull] CadDbObjectBase cadDbObjectBase);

        void ObjectDeserialized(CadEnvironment cadEnvironment, [NotNull] CadDbEntityBase cadDbEntityBase);
    }
}
