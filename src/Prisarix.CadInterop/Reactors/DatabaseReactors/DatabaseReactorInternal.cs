/*
 * Keeps the set of database reactors and forwards each database notification to every one of them.
 * Each public notifier checks its arguments and returns at once when no reactor is registered.
 * Otherwise it hands InvokeReactors a lambda that calls the matching reactor method.
 * InvokeReactors wraps one dispatch round in a fresh CadEnvironment and CadDatabaseCookie, and
 * gives each exception to CadApplication.OnUnhandledException, which decides whether it is
 * swallowed or rethrown. Add and Remove swap in a new immutable array, so a dispatch loop that is
 * already running keeps the array it started with.
 */
using System;
using System.Collections.Immutable;
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Reactors.DatabaseReactors
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal sealed class DatabaseReactorInternal : Disposable
    {
        [NotNull] private readonly CadEnvironmentInternalProvider _environmentInternalProvider;
        [NotNull] private readonly ILogger _logger;

        /// <summary>
        /// The array is never changed in place; every change assigns a new instance. A foreach
        /// already running over the old value therefore sees no reactors added or removed during
        /// dispatch.
        /// </summary>
        [ItemNotNull] private ImmutableArray<IDatabaseReactor> _databaseReactors
            = ImmutableArray<IDatabaseReactor>.Empty;

        /// <summary>The constructor</summary>
        internal DatabaseReactorInternal(
            [NotNull] CadEnvironmentInternalProvider environmentInternalProvider, [NotNull] ILogger logger)
        {
            // Both dependencies are needed later by InvokeReactors to build the CadEnvironment for
            // each dispatch, so null is rejected here rather than at notification time.
            Guard.ThrowIf.Argument.IsNull(environmentInternalProvider, nameof(environmentInternalProvider));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _environmentInternalProvider = environmentInternalProvider;
            _logger = logger;
        }

        /// <summary>Adds new <see cref="IDatabaseReactor"/></summary>
        /// <param name="databaseReactor">Reactor to add</param>
        internal void AddDatabaseReactor([NotNull] IDatabaseReactor databaseReactor)
        {
            Guard.ThrowIf.Argument.IsNull(databaseReactor, nameof(databaseReactor));
            // This check runs after the null check, so a null argument is reported first even on a
            // disposed instance.
            ThrowIfDisposed();

            // Duplicates are not filtered out. Adding the same reactor twice makes it receive
            // every notification twice until it has been removed twice.
            _databaseReactors = _databaseReactors.Add(databaseReactor);
        }

        /// <summary>Removes specified <see cref="IDatabaseReactor"/></summary>
        /// <param name="databaseReactor">Reactor to remove</param>
        internal void RemoveDatabaseReactor([NotNull] IDatabaseReactor databaseReactor)
        {
            Guard.ThrowIf.Argument.IsNull(databaseReactor, nameof(databaseReactor));
            ThrowIfDisposed();

            // Membership uses the default equality comparer. Removing a reactor that was never
            // added, or was already removed, throws instead of silently doing nothing.
            if (!_databaseReactors.Contains(databaseReactor))
            {
                throw new ArgumentException("Inner collection has no current reactor");
            }

            // ImmutableArray.Remove drops only the first matching entry, so one call undoes one
            // earlier Add of a duplicate.
            _databaseReactors = _databaseReactors.Remove(databaseReactor);
        }

        /// <inheritdoc />
        protected override void FreeManagedResources() => _databaseReactors = _databaseReactors.Clear();

        /// <summary>Fires <see cref="IDatabaseReactor.ObjectAppended"/> event</summary>
        internal void ObjectAppended([NotNull] ICadDatabase database, [NotNull] ICadDbObjectReadOnly dbObject)
        {
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            ThrowIfDisposed();

            // With no reactors this returns before InvokeReactors, so no CadEnvironment or cookie
            // is created for a notification nobody listens to.
            if (_databaseReactors.IsEmpty)
            {
                return;
            }

            // This outer handler catches what InvokeReactors lets escape. That includes an
            // exception already passed to OnUnhandledException inside the loop and rethrown
            // because it returned false, so such an exception reaches the handler a second time
            // here.
            try
            {
                InvokeReactors(
                    (env, r, dbCookie, dbObj) => r?.ObjectAppended(env, dbCookie, dbObj),
                    database, dbObject);
            }
            catch (Exception ex)
            {
                // A true result swallows the exception and the notification simply ends. A false
                // result rethrows it to the code that raised the database event.
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        /// <summary>Fires <see cref="IDatabaseReactor.ObjectUnAppended"/> event</summary>
        internal void ObjectUnAppended([NotNull] ICadDatabase database, [NotNull] ICadDbObjectReadOnly dbObject)
        {
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            ThrowIfDisposed();

            if (_databaseReactors.IsEmpty)
            {
                return;
            }

            try
            {
                // The lambda keeps the cookie and the object as separate arguments, so TData is
                // ICadDbObjectReadOnly and no tuple is allocated.
                InvokeReactors(
                    (env, r, dbCookie, dbObj) => r?.ObjectUnAppended(env, dbCookie, dbObj),
                    database, dbObject);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        /// <summary>Fires <see cref="IDatabaseReactor.ObjectReAppended"/> event</summary>
        internal void ObjectReAppended([NotNull] ICadDatabase database, [NotNull] ICadDbObjectReadOnly dbObject)
        {
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            ThrowIfDisposed();

            if (_databaseReactors.IsEmpty)
            {
                return;
            }

            try
            {
                // The shape is the same as ObjectAppended; only the reactor method called differs.
                InvokeReactors(
                    (env, r, dbCookie, dbObj) => r?.ObjectReAppended(env, dbCookie, dbObj),
                    database, dbObject);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        /// <summary>Fires <see cref="IDatabaseReactor.ObjectOpenedForModify"/> event</summary>
        internal void ObjectOpenedForModify([NotNull] ICadDatabase database, [NotNull] ICadDbObjectReadOnly dbObject)
        {
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            ThrowIfDisposed();

            if (_databaseReactors.IsEmpty)
            {
                return;
            }

            try
            {
                InvokeReactors(
                    (env, r, dbCookie, dbObj) => r?.ObjectOpenedForModify(env, dbCookie, dbObj),
                    database, dbObject);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        /// <summary>Fires <see cref="IDatabaseReactor.ObjectModified"/> event</summary>
        internal void ObjectModified([NotNull] ICadDatabase database, [NotNull] ICadDbObjectReadOnly dbObject)
        {
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            ThrowIfDisposed();

            if (_databaseReactors.IsEmpty)
            {
                return;
            }

            try
            {
                InvokeReactors(
                    (env, r, dbCookie, dbObj) => r?.ObjectModified(env, dbCookie, dbObj),
                    database, dbObject);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        /// <summary>Fires <see cref="IDatabaseReactor.ObjectErased"/> event</summary>
        internal void ObjectErased(
            [NotNull] ICadDatabase database, [NotNull] ICadDbObjectReadOnly dbObject, bool erased)
        {
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            ThrowIfDisposed();

            if (_databaseReactors.IsEmpty)
            {
                return;
            }

            try
            {
                // The reactor method needs two values besides the environment and cookie, so both
                // are packed into a named tuple as TData and unpacked by name inside the lambda.
                InvokeReactors(
                    (env, r, dbCookie, data) =>
                        r?.ObjectErased(env, dbCookie, data.dbObject, data.erased),
                    database, (dbObject, erased));
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        /// <summary>Fires <see cref="IDatabaseReactor.HeaderSysVarWillChange"/> event</summary>
        internal void HeaderSysVarWillChange([NotNull] ICadDatabase database, [NotNull] string name)
        {
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            ThrowIfDisposed();

            if (_databaseReactors.IsEmpty)
            {
                return;
            }

            try
            {
                // Here TData is string, and the variable name is passed through unchanged as the
                // data argument.
                InvokeReactors(
                    (env, r, dbCookie, data) => r?.HeaderSysVarWillChange(env, dbCookie, data),
                    database, name);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        /// <summary>Fires <see cref="IDatabaseReactor.HeaderSysVarChanged"/> event</summary>
        internal void HeaderSysVarChanged([NotNull] ICadDatabase database, [NotNull] string name)
        {
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            ThrowIfDisposed();

            if (_databaseReactors.IsEmpty)
            {
                return;
            }

            try
            {
                InvokeReactors(
                    (env, r, dbCookie, data) => r?.HeaderSysVarChanged(env, dbCookie, data),
                    database, name);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        /// <summary>Fires <see cref="IDatabaseReactor.ProxyResurrectionCompleted"/> event</summary>
        internal void ProxyResurrectionCompleted(
            [NotNull] ICadDatabase database, [NotNull] string appName, [NotNull] ObjectId[] ids)
        {
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            Guard.ThrowIf.Argument.IsNull(appName, nameof(appName));
            Guard.ThrowIf.Argument.IsNull(ids, nameof(ids));
            ThrowIfDisposed();

            if (_databaseReactors.IsEmpty)
            {
                return;
            }

            try
            {
                // The ids array is passed by reference inside the tuple, so every reactor sees the
                // same array instance.
                InvokeReactors(
                    (env, r, dbCookie, data) => r?.ProxyResurrectionCompleted(env, dbCookie, data.appName, data.ids),
                    database, (appName, ids));
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        /// <summary>Fires <see cref="IDatabaseReactor.Goodbye"/> event</summary>
        internal void Goodbye([NotNull] ICadDatabase database)
        {
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            ThrowIfDisposed();

            if (_databaseReactors.IsEmpty)
            {
                return;
            }

            try
            {
                // Goodbye has no extra data. The null literal has no type of its own, so it is
                // cast to object to let the compiler infer TData.
                InvokeReactors(
                    (env, r, dbCookie, unused) => r?.Goodbye(env, dbCookie),
                    database, (object?)null);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Runs one dispatch round. It creates one environment and one cookie that every reactor in
        /// the round shares, then calls the action for each reactor in the order they were added.
        /// </summary>
        private void InvokeReactors<TData>(
            [NotNull] CadEnvironmentAction<IDatabaseReactor, CadDatabaseCookie, TData> action,
            [NotNull] ICadDatabase database,
            [NotNull] TData data)
        {
            // The environment is built from the provider's current CadEnvironment and the logger
            // each time. The using block releases it after all reactors have run, or after an
            // exception escapes the loop.
            using (var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true))
            {
                // A single cookie wraps the database for the whole round rather than one per
                // reactor.
                var dbCookie = new CadDatabaseCookie(database);
                try
                {
                    // The field is read once, when foreach starts. Reactors added or removed by a
                    // handler during this loop take effect only from the next notification.
                    foreach (IDatabaseReactor reactor in _databaseReactors)
                    {
                        try
                        {
                            // The per-reactor try means one failing reactor does not stop the
                            // others, as long as OnUnhandledException returns true for its
                            // exception.
                            action(env, reactor, dbCookie, data);
                        }
                        catch (Exception ex)
                        {
                            // A false result rethrows the exception and ends the loop, so reactors
                            // later in the array do not get this notification.
                            if (!CadApplication.OnUnhandledException(this, ex))
                            {
                                throw;
                            }
                        }
                    }
                }
                finally
                {
                    // The cookie is disposed in finally, before the using block disposes the
                    // environment. It is released whether the loop finishes or an exception is
                    // rethrown.
                    dbCookie.Dispose();
                }
            }
        }
    }
}
