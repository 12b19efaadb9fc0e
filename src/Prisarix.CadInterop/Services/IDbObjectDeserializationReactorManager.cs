/*
 * Adds and removes deserialization reactors, and removal takes a non-null reactor instance, so
 * callers keep the one they added.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Reactors.ObjectReactors;

namespace Prisarix.CadInterop.Services
{
    [UsedImplicitly]
    interface IDbObjectDeserializationReactorManager
    {
        void AddDeserializationReactor([NotNull] IDbObjectDeserializationReactor deserializationReactor);

        void RemoveDeserializationReactor([NotNull] IDbObjectDeserializationReactor deserializationReactor);
    }
}
