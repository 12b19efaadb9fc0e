/*
 * Keeps an immutable list of IViewReactor instances and forwards view updates and view-set changes
 * to each one in registration order, inside a ClientCodeScope from ClientCodeObservation. Add and
 * Remove replace the array, so a reactor registered or removed while a notification runs takes
 * part from the next notification on. A reactor's exception goes to
 * CadApplication.OnUnhandledException. If that returns true, the loop moves on to the next
 * reactor; otherwise the exception propagates and the remaining reactors are skipped.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using JetBrains.Annotations;
using Prisarix.CadInterop.Diagnostics;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Reactors.ViewReactor;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class ViewReactorInternal : Disposable, IViewReactorManager
{
    [ItemNotNull]
    private ImmutableArray<IViewReactor> _viewReactors = ImmutableArray<IViewReactor>.Empty;

    public void AddViewReactor(IViewReactor viewReactor)
    {
        Guard.ThrowIf.Argument.IsNull(viewReactor);
        ThrowIfDisposed();

        // Duplicates are kept, so a reactor added twice is called twice per event.
        _viewReactors = _viewReactors.Add(viewReactor);
    }

    public void RemoveViewReactor(IViewReactor viewReactor)
    {
        Guard.ThrowIf.Argument.IsNull(viewReactor);
        ThrowIfDisposed();

        if (_viewReactors.Contains(viewReactor) == false)
        {
            throw new ArgumentException("Inner collection has no current reactor");
        }

        // Only the first occurrence is removed: with [A, B, A], removing A leaves [B, A].
        _viewReactors = _viewReactors.Remove(viewReactor);
    }

    protected override void FreeManagedResources()
    {
        _viewReactors = _viewReactors.Clear();
    }

    internal void ViewUpdated([NotNull] CadDocumentCookie documentCookie, ViewProps viewProps)
    {
        Guard.ThrowIf.Argument.IsNull(documentCookie);

        // Returning here, before the scope is entered, means no ClientCodeScope is opened when
        // nobody listens.
        if (_viewReactors.IsEmpty) return;

        using ClientCodeScope clientCodeScope = ClientCodeObservation.EnterClientCode();

        foreach (var viewReactor in _viewReactors)
        {
            try
            {
                viewReactor.ViewUpdated(documentCookie, viewProps);
            }
            catch (Exception exception)
            {
                if (!CadApplication.OnUnhandledException(this, exception))
                {
                    throw;
                }
            }
        }
    }

    internal void ViewsSetChanged([NotNull] CadDocumentCookie documentCookie,
        [NotNull] IReadOnlySet<nuint> newViewIds)
    {
        Guard.ThrowIf.Argument.IsNull(newViewIds);
        Guard.ThrowIf.Argument.IsNull(documentCookie);

        // Both arguments are validated before this check, even when no reactor is registered.
        if (_viewReactors.IsEmpty) return;

        using ClientCodeScope clientCodeScope = ClientCodeObservation.EnterClientCode();

        foreach (var viewReactor in _viewReactors)
        {
            try
            {
                viewReactor.ViewsSetChanged(documentCookie, newViewIds);
            }
            catch (Exception exception)
            {
                if (!CadApplication.OnUnhandledException(this, exception))
                {
                    throw;
                }
            }
        }
    }
}
