/*
 * Keeps a list of editor reactors and passes CAD editor events on to each of them: drawing open,
 * the command lifecycle, save, database creation and destruction, deep clone, and quit. Each event
 * method first checks its arguments and the disposed state. It returns early when no reactor is
 * registered; otherwise it hands a lambda to one of four InvokeReactors overloads. That overload
 * builds one CadEnvironment for the event and calls the reactors in the order they were
 * registered. When the event carries a database, the overload wraps it in a CadDatabaseCookie that
 * all the reactors share and that is disposed after the loop. An exception from a single reactor
 * is passed to CadApplication.OnUnhandledException and rethrown only when that call returns false,
 * so a handled failure does not stop the reactors that come after it.
 */
using System.Collections.Immutable;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class EditorReactorInternal : Disposable,
    IEditorReactorRegistrator
{
    /// <summary>
    /// This is read again on every dispatch, so each event gets the provider's current
    /// CadEnvironment.
    /// </summary>
    [NotNull]
    private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

    [NotNull]
    private readonly ILogger _logger;

    /// <summary>
    /// Registrate and Unregistrate replace this array instead of changing it. A foreach reads the
    /// field once, so a reactor that registers or unregisters during an event does not change the
    /// set being called for that event. Duplicates are allowed. For example, if the same reactor is
    /// registered twice and unregistered once, one copy stays and still receives events.
    /// </summary>
    [ItemNotNull]
    private ImmutableArray<IEditorReactor> _editorReactors = ImmutableArray<IEditorReactor>.Empty;

    internal EditorReactorInternal(
        [NotNull] CadEnvironmentInternalProvider environmentInternalProvider,
        [NotNull] ILogger logger)
    {
        ThrowIf.Argument.IsNull(environmentInternalProvider);
        ThrowIf.Argument.IsNull(logger);

        _environmentInternalProvider = environmentInternalProvider;
        _logger = logger;
    }

    /// <summary>
    /// Appends the reactor to the end of the list, which fixes its place in the call order. No
    /// duplicate check is made.
    /// </summary>
    public void Registrate(IEditorReactor editorReactor)
    {
        ThrowIf.Argument.IsNull(editorReactor);
        ThrowIfDisposed();

        _editorReactors = _editorReactors.Add(editorReactor);
    }

    /// <summary>
    /// Throws ArgumentException when the reactor is not in the list. Otherwise
    /// ImmutableArray.Remove takes out only the first equal entry.
    /// </summary>
    public void Unregistrate(IEditorReactor editorReactor)
    {
        ThrowIf.Argument.IsNull(editorReactor);
        ThrowIfDisposed();

        if (!_editorReactors.Contains(editorReactor))
            throw new ArgumentException("Inner collection has no current reactor");
        _editorReactors = _editorReactors.Remove(editorReactor);
    }

    /// <summary>
    /// Empties the list when the Disposable base frees managed resources, so this object no longer
    /// holds references to any reactor.
    /// </summary>
    protected override void FreeManagedResources()
    {
        _editorReactors = _editorReactors.Clear();
    }

    internal void InitialDwgFileOpenComplete([NotNull] ICadDatabase database)
    {
        ThrowIf.Argument.IsNull(database);
        ThrowIfDisposed();

        // This early return skips creating the environment and the database cookie when no reactor
        // would receive the event. The other event methods do the same.
        if (_editorReactors.IsEmpty)
            return;

        // This outer catch gets failures from building the environment or cookie, and also reactor
        // exceptions that the inner handler rethrew. A rethrown reactor exception therefore
        // reaches OnUnhandledException a second time here.
        try
        {
            InvokeReactors(
                (
                    env,
                    r,
                    dbCookie
                ) => r?.InitialDwgFileOpenComplete(env, dbCookie),
                database);
        }
        catch (Exception e)
        {
            if (!CadApplication.OnUnhandledException(this, e))
                throw;
        }
    }

    /// <summary>
    /// The filename goes through as the data argument. Note that the reactor receives it before the
    /// cookie (env, data, dbCookie), which is the reverse of the order the overload passes them.
    /// </summary>
    internal void EndDwgOpen(
        [NotNull] string filename,
        [NotNull] ICadDatabase database)
    {
        ThrowIf.Argument.IsNull(filename);
        ThrowIf.Argument.IsNull(database);
        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
            return;

        try
        {
            InvokeReactors(
                (
                    env,
                    r,
                    dbCookie,
                    data
                ) => r?.EndDwgOpen(env, data, dbCookie),
                database,
                filename);
        }
        catch (Exception e)
        {
            if (!CadApplication.OnUnhandledException(this, e))
                throw;
        }
    }

    /// <summary>
    /// Command events carry only the command name, so they use the data-only overload and create no
    /// database cookie.
    /// </summary>
    internal void CommandWillStart([NotNull] string interName)
    {
        ThrowIf.Argument.IsNull(interName);
        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
            return;

        try
        {
            InvokeReactors(
                (
                    env,
                    r,
                    data
                ) => r?.CommandWillStart(env, data),
                interName);
        }
        catch (Exception e)
        {
            if (!CadApplication.OnUnhandledException(this, e))
                throw;
        }
    }

    /// <summary>
    /// Follows the same path as CommandWillStart, with the name passed through unchanged.
    /// </summary>
    internal void CommandEnded([NotNull] string interName)
    {
        ThrowIf.Argument.IsNull(interName);
        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
            return;

        try
        {
            InvokeReactors(
                (
                    env,
                    r,
                    data
                ) => r?.CommandEnded(env, data),
                interName);
        }
        catch (Exception e)
        {
            if (!CadApplication.OnUnhandledException(this, e))
                throw;
        }
    }

    /// <summary>
    /// Follows the same path as CommandWillStart.
    /// </summary>
    internal void CommandCanceled([NotNull] string interName)
    {
        ThrowIf.Argument.IsNull(interName);
        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
            return;

        try
        {
            InvokeReactors(
                (
                    env,
                    r,
                    data
                ) => r?.CommandCanceled(env, data),
                interName);
        }
        catch (Exception e)
        {
            if (!CadApplication.OnUnhandledException(this, e))
                throw;
        }
    }

    /// <summary>
    /// Follows the same path as CommandWillStart.
    /// </summary>
    internal void CommandFailed([NotNull] string interName)
    {
        ThrowIf.Argument.IsNull(interName);
        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
            return;

        try
        {
            InvokeReactors(
                (
                    env,
                    r,
                    data
                ) => r?.CommandFailed(env, data),
                interName);
        }
        catch (Exception e)
        {
            if (!CadApplication.OnUnhandledException(this, e))
                throw;
        }
    }

    /// <summary>
    /// Packs the name and the autosave flag into a named tuple so that the single data parameter
    /// can carry both. Reactors receive them as separate arguments after the cookie.
    /// </summary>
    internal void SaveComplete(
        [NotNull] ICadDatabase database,
        [NotNull] string actualName,
        bool isAutoSave)
    {
        ThrowIf.Argument.IsNull(database);
        ThrowIf.Argument.IsNull(actualName);
        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
            return;

        try
        {
            InvokeReactors(
                (
                    env,
                    r,
                    dbCookie,
                    data
                ) => r?.SaveComplete(env, dbCookie, data.Name, data.IsAutoSave),
                database,
                (Name: actualName, IsAutoSave: isAutoSave));
        }
        catch (Exception e)
        {
            if (!CadApplication.OnUnhandledException(this, e))
                throw;
        }
    }

    /// <summary>
    /// The new database reaches reactors only through the cookie, and the cookie is disposed once
    /// every reactor has been called.
    /// </summary>
    internal void DatabaseConstructed([NotNull] ICadDatabase database)
    {
        ThrowIf.Argument.IsNull(database);
        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
            return;

        try
        {
            InvokeReactors(
                (
                    env,
                    r,
                    dbCookie
                ) => r?.DatabaseConstructed(env, dbCookie),
                database);
        }
        catch (Exception e)
        {
            if (!CadApplication.OnUnhandledException(this, e))
                throw;
        }
    }

    /// <summary>
    /// Reactors see the database through a cookie that is disposed right after the loop, before
    /// this method returns.
    /// </summary>
    internal void DatabaseToBeDestroyed([NotNull] ICadDatabase database)
    {
        ThrowIf.Argument.IsNull(database);
        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
            return;

        try
        {
            InvokeReactors(
                (
                    env,
                    r,
                    dbCookie
                ) => r?.DatabaseToBeDestroyed(env, dbCookie),
                database);
        }
        catch (Exception e)
        {
            if (!CadApplication.OnUnhandledException(this, e))
                throw;
        }
    }

    /// <summary>
    /// The cookie wraps the destination database. The id mapping is passed as data without being
    /// wrapped.
    /// </summary>
    internal void BeginDeepClone(
        [NotNull] ICadDatabase databaseTo,
        [NotNull] DbIdMappingCookie idMapping)
    {
        ThrowIf.Argument.IsNull(databaseTo);
        ThrowIf.Argument.IsNull(idMapping);
        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
            return;

        try
        {
            InvokeReactors(
                (
                    env,
                    r,
                    dbCookie,
                    data
                ) => r?.BeginDeepClone(env, dbCookie, data),
                databaseTo,
                idMapping);
        }
        catch (Exception e)
        {
            if (!CadApplication.OnUnhandledException(this, e))
                throw;
        }
    }

    /// <summary>
    /// No database takes part here, so the mapping is the only data and no cookie is created.
    /// </summary>
    internal void AbortDeepClone([NotNull] DbIdMappingCookie idMapping)
    {
        ThrowIf.Argument.IsNull(idMapping);
        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
            return;

        try
        {
            InvokeReactors(
                (
                    env,
                    r,
                    data
                ) => r?.AbortDeepClone(env, data),
                idMapping);
        }
        catch (Exception e)
        {
            if (!CadApplication.OnUnhandledException(this, e))
                throw;
        }
    }

    /// <summary>
    /// Follows the same path as AbortDeepClone, using the data-only overload.
    /// </summary>
    internal void EndDeepClone([NotNull] DbIdMappingCookie idMapping)
    {
        ThrowIf.Argument.IsNull(idMapping);
        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
            return;

        try
        {
            InvokeReactors(
                (
                    env,
                    r,
                    data
                ) => r?.EndDeepClone(env, data),
                idMapping);
        }
        catch (Exception e)
        {
            if (!CadApplication.OnUnhandledException(this, e))
                throw;
        }
    }

    /// <summary>
    /// Has no arguments, so it uses the action-only overload. It runs separately from
    /// QuitReactorInternal.BeginQuit.
    /// </summary>
    internal void BeginQuit()
    {
        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
            return;

        try
        {
            InvokeReactors(
                (
                    env,
                    r
                ) => r?.BeginQuit(env));
        }
        catch (Exception e)
        {
            if (!CadApplication.OnUnhandledException(this, e))
                throw;
        }
    }

    /// <summary>
    /// Unlike actualName in SaveComplete, intendedName is not checked for null, and a null value
    /// reaches reactors as it is. The tuple itself is a value type, so the data parameter of the
    /// overload is never null.
    /// </summary>
    internal void BeginSave(
        [NotNull] ICadDatabase database,
        [CanBeNull] string intendedName,
        bool isAutoSave)
    {
        ThrowIf.Argument.IsNull(database);
        ThrowIfDisposed();

        if (_editorReactors.IsEmpty)
            return;

        try
        {
            InvokeReactors(
                (
                    env,
                    r,
                    dbCookie,
                    data
                ) => r?.BeginSave(env, dbCookie, data.IntendedName, data.IsAutoSave),
                database,
                (IntendedName: intendedName, IsAutoSave: isAutoSave));
        }
        catch (Exception e)
        {
            if (!CadApplication.OnUnhandledException(this, e))
                throw;
        }
    }

    /// <summary>
    /// Calls every reactor with only the environment. This is used by events that carry no data.
    /// </summary>
    private void InvokeReactors(
        [NotNull] CadEnvironmentAction<IEditorReactor> action)
    {
        // One environment serves all reactors for this event and is disposed when the method
        // exits, whether it returns normally or throws.
        using var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
        foreach (var reactor in _editorReactors)
        {
            // Catching exceptions per reactor lets a handled failure in one reactor leave the rest
            // of the loop running.
            try
            {
                action.Invoke(env, reactor);
            }
            catch (Exception e)
            {
                if (!CadApplication.OnUnhandledException(this, e))
                    throw;
            }
        }
    }

    /// <summary>
    /// Same loop as the action-only overload, with one data value passed unchanged to every
    /// reactor.
    /// </summary>
    private void InvokeReactors<TData>(
        [NotNull] CadEnvironmentAction<IEditorReactor, TData> action,
        TData data)
    {
        using var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
        foreach (var reactor in _editorReactors)
        {
            try
            {
                action.Invoke(env, reactor, data);
            }
            catch (Exception e)
            {
                if (!CadApplication.OnUnhandledException(this, e))
                    throw;
            }
        }
    }

    /// <summary>
    /// Used by events that involve a database together with extra data. The cookie is created after
    /// the environment, and it is disposed before the environment because the finally block runs
    /// before the using declaration ends.
    /// </summary>
    private void InvokeReactors<TData>(
        [NotNull] CadEnvironmentAction<IEditorReactor, CadDatabaseCookie, TData> action,
        [NotNull] ICadDatabase database,
        [NotNull] TData data)
    {
        using var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
        // Every reactor gets this same cookie instance for this event.
        var dbCookie = new CadDatabaseCookie(database);

        try
        {
            foreach (var reactor in _editorReactors)
            {
                try
                {
                    action.Invoke(env, reactor, dbCookie, data);
                }
                catch (Exception e)
                {
                    if (!CadApplication.OnUnhandledException(this, e))
                        throw;
                }
            }
        }
        finally
        {
            // Runs even when an exception is rethrown out of the loop, so the cookie is always
            // released.
            dbCookie.Dispose();
        }
    }

    /// <summary>
    /// Same as the overload above, for database events that carry no extra data.
    /// </summary>
    private void InvokeReactors(
        [NotNull] CadEnvironmentAction<IEditorReactor, CadDatabaseCookie> action,
        [NotNull] ICadDatabase database)
    {
        using var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
        var dbCookie = new CadDatabaseCookie(database);

        try
        {
            foreach (var reactor in _editorReactors)
            {
                try
                {
                    action.Invoke(env, reactor, dbCookie);
                }
                catch (Exception e)
                {
                    if (!CadApplication.OnUnhandledException(this, e))
                        throw;
                }
            }
        }
        finally
        {
            dbCookie.Dispose();
        }
    }
}
