/*
 * Keeps the registered deserialization reactors and notifies each of them when a custom database
 * object or entity is deserialized. Each notification builds a fresh CadEnvironment and calls the
 * reactors in registration order. A reactor's exception goes to
 * CadApplication.OnUnhandledException and is rethrown only when that call returns false, so a
 * failing reactor does not stop the others unless its exception is rethrown. Disposal throws if
 * any reactor is still registered.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Reactors.ObjectReactors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Extensions;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Services;

[UsedImplicitly]
internal sealed class DbObjectDeserializationReactorManagerInternal : Disposable, IDbObjectDeserializationReactorManager,
    IDbObjectDeserializationNotifier
{
    /// <summary>
    /// Replaced rather than changed in place on every add or remove. The same reactor can be added
    /// twice; ImmutableArray.Remove then drops only its first occurrence.
    /// </summary>
    [ItemNotNull]
    private ImmutableArray<IDbObjectDeserializationReactor> _reactors =
        ImmutableArray.Create<IDbObjectDeserializationReactor>();

    [NotNull]
    private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

    [NotNull]
    private readonly ILogger _logger;

    internal DbObjectDeserializationReactorManagerInternal(
        [NotNull] CadEnvironmentInternalProvider environmentInternalProvider,
        [NotNull] ILogger logger)
    {
        Argument.IsNull(environmentInternalProvider);
        Argument.IsNull(logger);

        _environmentInternalProvider = environmentInternalProvider;
        _logger = logger;
    }

    public void NotifyDeserialized(CadDbObjectBase cadDbObjectBase)
    {
        ThrowIfDisposed();
        Argument.IsNull(cadDbObjectBase);

        // The outer catch handles failures outside the per-reactor catch, such as building the
        // environment. It also catches a reactor exception that the inner handler rethrew, so
        // OnUnhandledException sees that exception a second time.
        try
        {
            InvokeReactors(
                (env, r, data) => r?.ObjectDeserialized(env, data),
                cadDbObjectBase);
        }
        catch (Exception e)
        {
            if (!CadApplication.OnUnhandledException(this, e))
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Follows the same path as the object overload, with TData set to CadDbEntityBase.
    /// </summary>
    public void NotifyDeserialized(CadDbEntityBase cadDbEntityBase)
    {
        ThrowIfDisposed();
        Argument.IsNull(cadDbEntityBase);

        try
        {
            InvokeReactors(
                (env, r, data) => r?.ObjectDeserialized(env, data),
                cadDbEntityBase);
        }
        catch (Exception e)
        {
            if (!CadApplication.OnUnhandledException(this, e))
            {
                throw;
            }
        }
    }

    public void AddDeserializationReactor(IDbObjectDeserializationReactor deserializationReactor)
    {
        ThrowIfDisposed();
        Argument.IsNull(deserializationReactor);

        _reactors = _reactors.Add(deserializationReactor);
    }

    public void RemoveDeserializationReactor(IDbObjectDeserializationReactor deserializationReactor)
    {
        ThrowIfDisposed();
        Argument.IsNull(deserializationReactor);
        // Removing a reactor that is not registered is treated as an error rather than ignored.
        if (!_reactors.Contains(deserializationReactor))
        {
            throw new ArgumentException("Inner collection has no current reactor");
        }

        _reactors = _reactors.Remove(deserializationReactor);
    }

    protected override void FreeUnmanagedResources()
    {
        // Runs at disposal time, so a missing RemoveDeserializationReactor call is reported with
        // each leftover reactor's ToString.
        if (!_reactors.IsEmpty())
        {
            var reactorStrings = _reactors.Select(r => r?.ToString());
            throw new Exception(
                "Next deserialization reactors was not deregistered: " + string.Join(", ", reactorStrings));
        }
    }

    private void InvokeReactors<TData>(
        [NotNull] CadEnvironmentAction<IDbObjectDeserializationReactor, TData> action,
        TData data)
    {
        // Created once per notification and shared by all reactors in the loop; it is disposed
        // after the last reactor has been called.
        using var env = new CadEnvironment(
            _environmentInternalProvider.CadEnvironment,
            _logger,
            true);

        // The enumerator holds the array as it was at this point. A reactor that adds or removes
        // reactors during its call replaces _reactors but does not change this loop.
        foreach (IDbObjectDeserializationReactor reactor in _reactors)
        {
            try
            {
                action(env, reactor, data);
            }
            catch (Exception e)
            {
                // When the handler returns true, the exception is swallowed and the loop moves on
                // to the next reactor.
                if (!CadApplication.OnUnhandledException(this, e))
                {
                    throw;
                }
            }
        }
    }
}
