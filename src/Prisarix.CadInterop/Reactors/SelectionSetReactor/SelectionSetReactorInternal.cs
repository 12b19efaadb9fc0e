/*
 * Fans a selection-change notification out to every registered ISelectionSetReactor in
 * registration order. It builds one CadEnvironment from the provider's environment and the logger,
 * then hands each reactor that environment, the selection set and the database id. Add and Remove
 * swap the immutable array field for a new one, so a dispatch already running keeps iterating the
 * array it started with. Failures go to CadApplication.OnUnhandledException and are rethrown only
 * when it returns false.
 */
using System;
using System.Collections.Immutable;
using JetBrains.Annotations;
using Prisarix.CadInterop.Diagnostics;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Scaffolding;
using ILogger = Prisarix.Common.Logging.ILogger;

namespace Prisarix.CadInterop.Reactors.SelectionSetReactor;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class SelectionSetReactorInternal : Disposable
{
    [NotNull]
    private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

    [NotNull]
    private readonly ILogger _logger;

    [ItemNotNull]
    private ImmutableArray<ISelectionSetReactor> _selectionSetReactors = ImmutableArray<ISelectionSetReactor>.Empty;

    internal SelectionSetReactorInternal([NotNull] CadEnvironmentInternalProvider environmentInternalProvider,
        [NotNull] ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(environmentInternalProvider);
        Guard.ThrowIf.Argument.IsNull(logger);

        _environmentInternalProvider = environmentInternalProvider;
        _logger = logger;
    }

    internal void AddReactor([NotNull] ISelectionSetReactor selectionSetReactor)
    {
        Guard.ThrowIf.Argument.IsNull(selectionSetReactor);
        ThrowIfDisposed();

        // Duplicates are not checked, so a reactor added twice is notified twice per change.
        _selectionSetReactors = _selectionSetReactors.Add(selectionSetReactor);
    }

    internal void RemoveReactor([NotNull] ISelectionSetReactor selectionSetReactor)
    {
        Guard.ThrowIf.Argument.IsNull(selectionSetReactor);
        ThrowIfDisposed();

        if (_selectionSetReactors.Contains(selectionSetReactor) == false)
        {
            throw new ArgumentException("Inner collection has no current reactor");
        }

        // Only the first match is removed: with [A, B, A], removing A leaves [B, A].
        _selectionSetReactors = _selectionSetReactors.Remove(selectionSetReactor);
    }

    protected override void FreeManagedResources()
    {
        _selectionSetReactors = _selectionSetReactors.Clear();
    }

    internal void SelectionChanged(SelectionSet selectionSet, [NotNull] ICadDatabase database)
    {
        ThrowIfDisposed();

        // With no reactors registered, no CadEnvironment is created at all.
        if (_selectionSetReactors.IsEmpty) return;

        try
        {
            // One environment is shared by all reactors in this call and is disposed after the
            // loop.
            using var environment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);

            foreach (var selectionSetReactor in _selectionSetReactors)
            {
                try
                {
                    selectionSetReactor.SelectionChanged(environment, selectionSet, database.Id);
                }
                catch (Exception exception)
                {
                    // When the handler returns true, the remaining reactors still run after this
                    // one fails.
                    if (!CadApplication.OnUnhandledException(this, exception))
                    {
                        throw;
                    }
                }
            }
        }
        catch (Exception exception)
        {
            // This catches failures in creating or disposing the environment. It also catches an
            // exception rethrown by the inner handler, which is then passed to
            // OnUnhandledException a second time.
            if (!CadApplication.OnUnhandledException(this, exception))
            {
                throw;
            }
        }
    }
}
