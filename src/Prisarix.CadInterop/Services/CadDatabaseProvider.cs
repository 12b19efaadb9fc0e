/*
 * Caches one CadDatabaseCookie per CAD database for the lifetime of a provider value, so repeated
 * requests for the same database return the same cookie. Databases are found through the internal
 * provider, either by database id or by an object id, and a cookie is made the first time each
 * database is seen. In Available and Restricted mode the cache dictionary is rented from a pool;
 * in Unavailable mode a shared static dictionary is used instead. Dispose disposes every cached
 * cookie and returns the dictionary to the pool, except in Unavailable mode, where it does
 * nothing.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CadInterop.CadInteropPools;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Services;

[PublicAPI]
public readonly ref struct CadDatabaseProvider
{
    /// <summary>
    /// Shared by every provider built in Unavailable mode, and never returned to the pool, because
    /// Dispose returns early in that mode.
    /// </summary>
    [NotNull]
    private static readonly Dictionary<CadDatabaseId, CadDatabaseCookie> StubDatabaseCookies = new();

    /// <summary>
    /// Holds the single cookie made for each database id; both TryProvide overloads read and fill
    /// it, and Dispose disposes its cookies.
    /// </summary>
    [NotNull]
    private readonly Dictionary<CadDatabaseId, CadDatabaseCookie> _databaseCookies;

    [NotNull]
    private readonly ICadDatabaseProviderInternal _cadDatabaseProvider;

    /// <summary>
    /// Kept so Dispose can tell whether _databaseCookies came from the pool.
    /// </summary>
    private readonly CadAvailability _availability;

    internal CadDatabaseProvider(
        [NotNull] ICadDatabaseProviderInternal cadDatabaseProvider,
        CadAvailability availability = CadAvailability.Available)
    {
        Argument.IsNull(cadDatabaseProvider);

        _cadDatabaseProvider = cadDatabaseProvider;
        _availability = availability;
        // Any availability value outside the three listed throws ArgumentOutOfRangeException
        // before a dictionary is rented.
        _databaseCookies = availability switch
        {
            CadAvailability.Available => CadInteropDictionaryPool<CadDatabaseId, CadDatabaseCookie>.Instance.Get(),
            CadAvailability.Restricted => CadInteropDictionaryPool<CadDatabaseId, CadDatabaseCookie>.Instance.Get(),
            CadAvailability.Unavailable => StubDatabaseCookies,
            _ => throw new ArgumentOutOfRangeException(nameof(availability), availability, null)
        };
    }

    [MustUseReturnValue]
    [ContractAnnotation("=> false; => true, database:notnull")]
    public bool TryProvide([NotNull] CadDatabaseId id, [CanBeNull] out CadDatabaseCookie? database)
    {
        Argument.IsNull(id);

        // A cache hit returns the stored cookie without asking the internal provider again.
        if (_databaseCookies.TryGetValue(id, out CadDatabaseCookie cookie))
        {
            database = cookie;
            return true;
        }

        if (_cadDatabaseProvider.TryProvide(id, out ICadDatabase? cadDatabase))
        {
            cookie = new CadDatabaseCookie(cadDatabase!);
            _databaseCookies.Add(id, cookie);
            database = cookie;
            return true;
        }

        database = null;
        return false;
    }

    [MustUseReturnValue]
    [ContractAnnotation("=> false; => true, database:notnull")]
    public bool TryProvide(ObjectId id, [CanBeNull] out CadDatabaseCookie? database)
    {
        // The database id is only known once the object's database has been resolved, so the
        // internal provider is asked first and the cache is checked by cadDatabase.Id afterwards.
        // For example, after TryProvide(D) has cached a cookie for database D, asking for an
        // object stored in D returns that same cookie.
        if (!_cadDatabaseProvider.TryProvide(id, out ICadDatabase? cadDatabase))
        {
            database = null;
            return false;
        }

        CadDatabaseId dbId = cadDatabase!.Id;

        if (!_databaseCookies.TryGetValue(dbId, out CadDatabaseCookie? cookie))
        {
            cookie = new CadDatabaseCookie(cadDatabase);
            _databaseCookies.Add(dbId, cookie);
        }

        database = cookie;
        return true;
    }

    internal void Dispose()
    {
        // Unavailable mode uses the shared static dictionary, so its cookies are neither disposed
        // nor handed back to the pool here.
        if (_availability == CadAvailability.Unavailable)
        {
            return;
        }

        foreach (CadDatabaseCookie cookie in _databaseCookies.Values)
        {
            cookie.Dispose();
        }

        // The dictionary is returned only after its cookies are disposed; once it is back in the
        // pool it may be rented again, so this provider must not be used afterwards.
        CadInteropDictionaryPool<CadDatabaseId, CadDatabaseCookie>.Instance.Return(_databaseCookies);
    }
}
