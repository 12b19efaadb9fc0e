/*
 * Public wrapper that forwards adding and removing deserialization reactors to the internal
 * manager it is given. It owns nothing, so Dispose is empty.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Reactors.ObjectReactors;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Services;

[PublicAPI]
public readonly ref struct DbObjectDeserializationReactorManager
{
    [NotNull]
    private readonly IDbObjectDeserializationReactorManager _dbObjectDeserializationReactorManager;

    internal DbObjectDeserializationReactorManager(
        [NotNull] IDbObjectDeserializationReactorManager dbObjectDeserializationReactorManager)
    {
        Argument.IsNull(dbObjectDeserializationReactorManager);

        _dbObjectDeserializationReactorManager = dbObjectDeserializationReactorManager;
    }

    public void AddDeserializationReactor([NotNull] IDbObjectDeserializationReactor deserializationReactor)
    {
        // The reactor is passed on without a null check here;
        // DbObjectDeserializationReactorManagerInternal rejects null, and its Remove throws
        // ArgumentException for a reactor that is not registered.
        _dbObjectDeserializationReactorManager.AddDeserializationReactor(deserializationReactor);
    }

    public void RemoveDeserializationReactor([NotNull] IDbObjectDeserializationReactor deserializationReactor)
    {
        _dbObjectDeserializationReactorManager.RemoveDeserializationReactor(deserializationReactor);
    }

    /// <summary>
    /// Empty because the wrapper holds no pooled list or dictionary.
    /// </summary>
    internal void Dispose()
    {
    }
}
