/*
 * Internal notifier with overloads that match the deserialization reactor, one for custom database
 * objects and one for custom entities.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.CustomObjects;

namespace Prisarix.CadInterop.Services
{
    interface IDbObjectDeserializationNotifier
    {
        void NotifyDeserialized([NotNull] CadDbObjectBase cadDbObjectBase);
        
        void NotifyDeserialized([NotNull] CadDbEntityBase cadDbEntityBase);
    }
}
