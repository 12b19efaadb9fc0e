/*
 * Fans database object notifications out to a list of registered object reactors. Each
 * notification method checks its argument and returns early when no reactor is registered.
 * Otherwise it hands a lambda and its payload to InvokeReactors, which builds one CAD environment
 * for the whole pass and calls each reactor in turn. Payloads with several values travel as value
 * tuples, so one generic dispatcher serves every event. Exceptions are routed to the application's
 * unhandled-exception hook at two levels: per reactor inside the loop, and again around the whole
 * dispatch.
 */
using System;
using System.Collections.Immutable;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Logging;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Reactors.ObjectReactors;

using static Guard.ThrowIf;

/// <summary>Internal database object reactor</summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class DbObjectReactorInternal :
    Disposable
{
    /// <summary>Cad environment internal provider</summary>
    [NotNull]
    private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

    /// <summary>Logger</summary>
    [NotNull]
    private readonly ILogger _logger;

    /// <summary>Database object reactors</summary>
    [ItemNotNull]
    private ImmutableArray<IDbObjectReactor> _dbObjectReactors = ImmutableArray<IDbObjectReactor>.Empty;

    /// <summary>Constructor</summary>
    internal DbObjectReactorInternal(
        [NotNull]
        CadEnvironmentInternalProvider environmentInternalProvider, [NotNull]
        ILogger logger)
    {
        Argument.IsNull(environmentInternalProvider);
        Argument.IsNull(logger);
        _environmentInternalProvider = environmentInternalProvider;
        _logger = logger;
    }

    /// <summary>Adds reactor</summary>
    internal void AddReactor(
        [NotNull]
        IDbObjectReactor dbObjectReactor)
    {
        Argument.IsNull(dbObjectReactor);
        ThrowIfDisposed();
        // Duplicates are kept, so a reactor added twice is notified twice per event.
        _dbObjectReactors = _dbObjectReactors.Add(dbObjectReactor);
    }

    /// <summary>Removes reactor</summary>
    internal void RemoveReactor(
        [NotNull]
        IDbObjectReactor dbObjectReactor)
    {
        Argument.IsNull(dbObjectReactor);
        ThrowIfDisposed();
        // An unknown reactor is rejected rather than ignored; ImmutableArray.Remove then takes out
        // only the first matching occurrence.
        if (!_dbObjectReactors.Contains(dbObjectReactor))
        {
            throw new ArgumentException("Inner collection has no current reactor");
        }

        _dbObjectReactors = _dbObjectReactors.Remove(dbObjectReactor);
    }

    /// <summary>Returns <c>true</c> if inner collection is empty, and <c>false</c> otherwise</summary>
    [MustUseReturnValue]
    internal bool IsEmpty()
        => _dbObjectReactors.IsEmpty;

    /// <summary>Frees managed resources</summary>
    protected override void FreeManagedResources()
    {
        // Clear returns an empty array rather than a default one, so IsEmpty and the early returns
        // still work after disposal instead of throwing on an uninitialized ImmutableArray.
        _dbObjectReactors = _dbObjectReactors.Clear();
    }

    /// <summary>When object operation is cancelled</summary>
    internal void Cancelled(
        [NotNull]
        ICadDbObjectReadOnly dbObject)
    {
        Argument.IsNull(dbObject);
        ThrowIfDisposed();
        // Returning here avoids creating a CAD environment when no reactor is listening; every
        // notification method below repeats this shape.
        if (_dbObjectReactors.IsEmpty)
        {
            return;
        }

        try
        {
            // The lambda receives the object through its data parameter instead of capturing
            // dbObject, which lets the same dispatcher signature fit every event.
            InvokeReactors<ICadDbObjectReadOnly>(
                (env, r, data) => r?.Cancelled(env, data),
                dbObject);
        }
        catch (Exception exception)
        {
            // Only exceptions that escape InvokeReactors land here: failures in creating or
            // disposing the environment, or a reactor exception the hook declined, which the hook
            // then sees a second time.
            if (!CadApplication.OnUnhandledException(this, exception))
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Forwards a copy notification with both the source and the new object, packed into a named
    /// tuple so the lambda reads them as data.dbObject and data.newObject.
    /// </summary>
    internal void Copied(
        [NotNull]
        ICadDbObjectReadOnly dbObject,
        [NotNull]
        ICadDbObjectReadOnly newObject)
    {
        Argument.IsNull(dbObject);
        Argument.IsNull(newObject);
        ThrowIfDisposed();
        if (_dbObjectReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors<(ICadDbObjectReadOnly dbObject, ICadDbObjectReadOnly newObject)>(
                (env, r, data) => r?.Copied(env, data.dbObject, data.newObject),
                (dbObject, newObject));
        }
        catch (Exception exception)
        {
            if (!CadApplication.OnUnhandledException(this, exception))
            {
                throw;
            }
        }
    }

    /// <summary>
    /// The erased flag is forwarded unchanged next to the object; being a plain bool, it gets no
    /// argument check.
    /// </summary>
    internal void Erased(
        [NotNull]
        ICadDbObjectReadOnly dbObject,
        bool erased)
    {
        Argument.IsNull(dbObject);
        ThrowIfDisposed();
        if (_dbObjectReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors<(ICadDbObjectReadOnly dbObject, bool erased)>(
                (env, r, data) => r?.Erased(env, data.dbObject, data.erased),
                (dbObject, erased));
        }
        catch (Exception exception)
        {
            if (!CadApplication.OnUnhandledException(this, exception))
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Goodbye and the methods that follow, down to Reappended, all follow the Cancelled pattern
    /// and differ only in which reactor method the lambda calls.
    /// </summary>
    internal void Goodbye(
        [NotNull]
        ICadDbObjectReadOnly dbObject)
    {
        Argument.IsNull(dbObject);
        ThrowIfDisposed();
        if (_dbObjectReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors<ICadDbObjectReadOnly>(
                (env, r, data) => r?.Goodbye(env, data),
                dbObject);
        }
        catch (Exception exception)
        {
            if (!CadApplication.OnUnhandledException(this, exception))
            {
                throw;
            }
        }
    }

    internal void OpenedForModify(
        [NotNull]
        ICadDbObjectReadOnly dbObject)
    {
        Argument.IsNull(dbObject);
        ThrowIfDisposed();
        if (_dbObjectReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors<ICadDbObjectReadOnly>(
                (env, r, data) => r?.OpenedForModify(env, data),
                dbObject);
        }
        catch (Exception exception)
        {
            if (!CadApplication.OnUnhandledException(this, exception))
            {
                throw;
            }
        }
    }

    internal void Modified(
        [NotNull]
        ICadDbObjectReadOnly dbObject)
    {
        Argument.IsNull(dbObject);
        ThrowIfDisposed();
        if (_dbObjectReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors<ICadDbObjectReadOnly>(
                (env, r, data) => r?.Modified(env, data),
                dbObject);
        }
        catch (Exception exception)
        {
            if (!CadApplication.OnUnhandledException(this, exception))
            {
                throw;
            }
        }
    }

    internal void SubObjModified(
        [NotNull]
        ICadDbObjectReadOnly dbObject)
    {
        Argument.IsNull(dbObject);
        ThrowIfDisposed();
        if (_dbObjectReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors<ICadDbObjectReadOnly>(
                (env, r, data) => r?.SubObjModified(env, data),
                dbObject);
        }
        catch (Exception exception)
        {
            if (!CadApplication.OnUnhandledException(this, exception))
            {
                throw;
            }
        }
    }

    internal void ModifyUndone(
        [NotNull]
        ICadDbObjectReadOnly dbObject)
    {
        Argument.IsNull(dbObject);
        ThrowIfDisposed();
        if (_dbObjectReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors<ICadDbObjectReadOnly>(
                (env, r, data) => r?.ModifyUndone(env, data),
                dbObject);
        }
        catch (Exception exception)
        {
            if (!CadApplication.OnUnhandledException(this, exception))
            {
                throw;
            }
        }
    }

    internal void ModifiedXData(
        [NotNull]
        ICadDbObjectReadOnly dbObject)
    {
        Argument.IsNull(dbObject);
        ThrowIfDisposed();
        if (_dbObjectReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors<ICadDbObjectReadOnly>(
                (env, r, data) => r?.ModifiedXData(env, data),
                dbObject);
        }
        catch (Exception exception)
        {
            if (!CadApplication.OnUnhandledException(this, exception))
            {
                throw;
            }
        }
    }

    internal void Unappended(
        [NotNull]
        ICadDbObjectReadOnly dbObject)
    {
        Argument.IsNull(dbObject);
        ThrowIfDisposed();
        if (_dbObjectReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors<ICadDbObjectReadOnly>(
                (env, r, data) => r?.Unappended(env, data),
                dbObject);
        }
        catch (Exception exception)
        {
            if (!CadApplication.OnUnhandledException(this, exception))
            {
                throw;
            }
        }
    }

    internal void Reappended(
        [NotNull]
        ICadDbObjectReadOnly dbObject)
    {
        Argument.IsNull(dbObject);
        ThrowIfDisposed();
        if (_dbObjectReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors<ICadDbObjectReadOnly>(
                (env, r, data) => r?.Reappended(env, data),
                dbObject);
        }
        catch (Exception exception)
        {
            if (!CadApplication.OnUnhandledException(this, exception))
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Takes an ObjectId rather than an object, so there is no argument check, and the id itself is
    /// the payload passed to each reactor.
    /// </summary>
    internal void ObjectClosed(ObjectId id)
    {
        ThrowIfDisposed();
        if (_dbObjectReactors.IsEmpty)
        {
            return;
        }

        try
        {
            InvokeReactors<ObjectId>(
                (env, r, data) => r?.ObjectClosed(env, data),
                id);
        }
        catch (Exception exception)
        {
            if (!CadApplication.OnUnhandledException(this, exception))
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Calls reactors in registration order with one shared environment, which the using disposes
    /// after the last one. Enumerating the ImmutableArray value means reactors added or removed
    /// during the pass take effect only on the next notification.
    /// </summary>
    private void InvokeReactors<TData>(
        [NotNull] CadEnvironmentAction<IDbObjectReactor, TData> action,
        TData data)
    {
        using var environment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
        foreach (var dbObjectReactor in _dbObjectReactors)
        {
            // Each reactor has its own try, so when the hook handles one reactor's exception, the
            // remaining reactors are still notified.
            try
            {
                action(environment, dbObjectReactor, data);
            }
            catch (Exception exception)
            {
                if (!CadApplication.OnUnhandledException(this, exception))
                {
                    // A declined exception stops the loop, so later reactors are not notified, and
                    // it propagates to the calling notification method's catch.
                    throw;
                }
            }
        }
    }
}
