/*
 * Keeps a list of document manager reactors and passes each document event (created, about to be
 * destroyed, destroyed, lock mode changed, activation changes) on to every registered reactor in
 * registration order. Each event method checks its arguments and the disposed state, returns early
 * when the list is empty, and hands a lambda to one of four InvokeReactors overloads. Those
 * overloads build a CadEnvironment and, when a document is involved, a CadDocumentCookie that is
 * disposed after the loop. An exception from one reactor goes to
 * CadApplication.OnUnhandledException: when that returns true the loop moves on to the next
 * reactor; otherwise the exception is rethrown and reaches the event method's own catch, which
 * asks the same handler again. Registration replaces the array instead of changing it, so a
 * dispatch loop that is already running keeps its snapshot and does not see reactors added or
 * removed during callbacks.
 */
using System;
using System.Collections.Immutable;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    /// <summary>
    ///     Document manager reactor collection
    /// </summary>
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal sealed class DocManagerReactorInternal :
        Disposable,
        IDocManagerReactorRegistrator,
        IApplicationReactorRegistrator<IDocManagerReactor>
    {
        [NotNull]
        private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

        /// <summary>
        /// Used only by DocumentLockModeChanged, which creates one controller per event.
        /// </summary>
        [NotNull]
        private readonly IDocManagerReactorControllerFactory _reactorControllerFactory;

        [NotNull]
        private readonly ILogger _logger;

        /// <summary>
        /// Never null and starts empty. Add, Remove and Clear each store a new array. Add does no
        /// duplicate check, so a reactor registered twice is called twice per event.
        /// </summary>
        [ItemNotNull]
        private ImmutableArray<IDocManagerReactor> _docManagerReactors =
            ImmutableArray<IDocManagerReactor>.Empty;

        internal DocManagerReactorInternal(
            [NotNull] CadEnvironmentInternalProvider environmentInternalProvider,
            [NotNull] IDocManagerReactorControllerFactory reactorControllerFactory,
            [NotNull] ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(environmentInternalProvider, nameof(environmentInternalProvider));
            Guard.ThrowIf.Argument.IsNull(reactorControllerFactory, nameof(reactorControllerFactory));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _environmentInternalProvider = environmentInternalProvider;
            _reactorControllerFactory = reactorControllerFactory;
            _logger = logger;
        }

        /// <inheritdoc />
        public void Registrate(IDocManagerReactor reactor)
        {
            Guard.ThrowIf.Argument.IsNull(reactor, nameof(reactor));
            // The null check comes first, so a null argument is reported as such even on a
            // disposed instance.
            ThrowIfDisposed();

            _docManagerReactors = _docManagerReactors.Add(reactor);
        }

        /// <inheritdoc />
        public void Unregistrate(IDocManagerReactor reactor)
        {
            Guard.ThrowIf.Argument.IsNull(reactor, nameof(reactor));
            ThrowIfDisposed();

            // ImmutableArray.Remove silently returns the same array for a missing item, so this
            // check turns that case into an ArgumentException.
            if (!_docManagerReactors.Contains(reactor))
                throw new ArgumentException("Inner collection has no current reactor");

            // Removes only the first match. After a duplicate registration, one copy stays
            // registered.
            _docManagerReactors = _docManagerReactors.Remove(reactor);
        }

        /// <inheritdoc />
        protected override void FreeManagedResources()
        {
            // Drops the references to the reactors. Any later event call fails earlier, at
            // ThrowIfDisposed.
            _docManagerReactors = _docManagerReactors.Clear();
        }

        internal void DocumentCreated([NotNull] ICadDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            ThrowIfDisposed();

            // With no reactors, no environment or cookie is created at all.
            if (_docManagerReactors.IsEmpty)
                return;

            try
            {
                InvokeReactors((env, r, docCookie) => r?.DocumentCreated(env, docCookie), document);
            }
            catch (Exception ex)
            {
                // Catches failures in setting up the environment or cookie, and per-reactor
                // exceptions that InvokeReactors rethrew. A true result swallows the event; false
                // rethrows it.
                if (CadApplication.OnUnhandledException(this, ex)) return;
                throw;
            }
        }

        internal void DocumentToBeDestroyed([NotNull] ICadDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            ThrowIfDisposed();

            if (_docManagerReactors.IsEmpty)
            {
                // The document is marked closed even when nobody listens.
                document.WasClosed();
                return;
            }

            try
            {
                InvokeReactors((env, r, docCookie) => r?.DocumentToBeDestroyed(env, docCookie), document);
                // Reactors run before the document is marked closed, so they still see it open. If
                // an exception escapes InvokeReactors and the handler returns true, this call is
                // skipped.
                document.WasClosed();
            }
            catch (Exception ex)
            {
                if (CadApplication.OnUnhandledException(this, ex)) return;
                throw;
            }
        }

        /// <summary>
        /// Only the file name is available at this point, so the overload without a document cookie
        /// is used.
        /// </summary>
        internal void DocumentDestroyed([NotNull] String fileName)
        {
            Guard.ThrowIf.Argument.IsNull(fileName, nameof(fileName));
            ThrowIfDisposed();

            if (_docManagerReactors.IsEmpty)
                return;

            try
            {
                InvokeReactors((env, r, data) => r?.DocumentDestroyed(env, data), fileName);
            }
            catch (Exception ex)
            {
                if (CadApplication.OnUnhandledException(this, ex)) return;
                throw;
            }
        }

        internal void DocumentLockModeChanged(
            [NotNull] ICadDocument document,
            DocLockMode myPreviousMode,
            DocLockMode myCurrentMode,
            DocLockMode currentMode,
            [NotNull] String commandName)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(commandName, nameof(commandName));
            ThrowIfDisposed();

            if (_docManagerReactors.IsEmpty)
                return;

            // One controller is shared by every reactor for this event. The using declaration
            // disposes it when the try block ends, before any catch runs.
            try
            {
                using IDocManagerReactorControllerInternal controller = _reactorControllerFactory.Create();

                (IDocManagerReactorControllerInternal, DocLockMode, DocLockMode, DocLockMode,
                    String) data = (controller, myPreviousMode, myCurrentMode, currentMode, commandName);

                // Packs the controller, the three lock modes and the command name into one tuple
                // so they fit the single TData slot. Item1 is the controller, Item2 to Item4 are
                // myPreviousMode, myCurrentMode and currentMode, and Item5 is the command name.
                InvokeReactors(
                    (env, r, docCookie, dt) => r?.DocumentLockModeChanged(
                        env, dt.Item1, docCookie, dt.Item2, dt.Item3, dt.Item4, dt.Item5),
                    document,
                    data);
            }
            catch (Exception ex)
            {
                if (CadApplication.OnUnhandledException(this, ex)) return;
                throw;
            }
        }

        internal void DocumentToBeActivated([CanBeNull] ICadDocument? documentActivating)
        {
            ThrowIfDisposed();

            if (_docManagerReactors.IsEmpty)
                return;

            try
            {
                // A null document cannot produce a cookie, so reactors receive null through the
                // overload without a document.
                if (documentActivating == null)
                    InvokeReactors((env, r) => r?.DocumentToBeActivated(env, null));
                else
                    InvokeReactors((env, r, docCookie) => r?.DocumentToBeActivated(env, docCookie), documentActivating);
            }
            catch (Exception ex)
            {
                if (CadApplication.OnUnhandledException(this, ex)) return;
                throw;
            }
        }

        internal void DocumentToBeDeactivated([CanBeNull] ICadDocument documentActivated)
        {
            ThrowIfDisposed();

            if (_docManagerReactors.IsEmpty)
                return;

            try
            {
                // Same null routing as DocumentToBeActivated: with no document, reactors get null
                // instead of a cookie.
                if (documentActivated == null)
                    InvokeReactors((env, r) => r?.DocumentToBeDeactivated(env, null));
                else
                    InvokeReactors((env, r, docCookie) => r?.DocumentToBeDeactivated(env, docCookie), documentActivated);
            }
            catch (Exception ex)
            {
                if (CadApplication.OnUnhandledException(this, ex)) return;
                throw;
            }
        }

        internal void DocumentActivationModified(bool activation)
        {
            ThrowIfDisposed();

            if (_docManagerReactors.IsEmpty)
                return;

            try
            {
                // The flag travels as TData; no document or cookie is involved.
                InvokeReactors((env, r, data) => r?.DocumentActivationModified(env, data), activation);
            }
            catch (Exception ex)
            {
                if (CadApplication.OnUnhandledException(this, ex)) return;
                throw;
            }
        }

        internal void DocumentActivated([CanBeNull] ICadDocument document)
        {
            ThrowIfDisposed();

            if (_docManagerReactors.IsEmpty)
                return;

            try
            {
                if (document == null)
                    InvokeReactors((env, r) => r?.DocumentActivated(env, null));
                else
                    InvokeReactors((env, r, docCookie) => r?.DocumentActivated(env, docCookie), document);
            }
            catch (Exception ex)
            {
                if (CadApplication.OnUnhandledException(this, ex)) return;
                throw;
            }
        }

        /// <summary>
        /// Overload for events that carry a document plus extra data.
        /// </summary>
        private void InvokeReactors<TData>(
            [NotNull] CadEnvironmentAction<IDocManagerReactor, CadDocumentCookie, TData> action,
            [NotNull] ICadDocument document,
            [NotNull] TData data)
        {
            // Disposed when the method returns, which is after the finally block has disposed the
            // cookie.
            using var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
            // Created once and shared by all reactors for this dispatch. The finally block
            // disposes it even when a rethrown reactor exception leaves the loop.
            var docCookie = new CadDocumentCookie(document, true);
            
            try
            {
                foreach (var reactor in _docManagerReactors)
                {
                    try
                    {
                        action(env, reactor, docCookie, data);
                    }
                    catch (Exception ex)
                    {
                        // When the handler returns false, the exception is rethrown and the
                        // remaining reactors are not called for this event.
                        if (!CadApplication.OnUnhandledException(this, ex)) throw;
                    }
                }
            }
            finally
            {
                docCookie.Dispose();
            }
        }

        /// <summary>
        /// Overload for events with data but no document, such as DocumentDestroyed and
        /// DocumentActivationModified.
        /// </summary>
        private void InvokeReactors<TData>(
            [NotNull] CadEnvironmentAction<IDocManagerReactor, TData> action,
            [NotNull] TData data)
        {
            using var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);

            foreach (var reactor in _docManagerReactors)
            {
                try
                {
                    action(env, reactor, data);
                }
                catch (Exception ex)
                {
                    if (!CadApplication.OnUnhandledException(this, ex)) throw;
                }
            }
        }

        /// <summary>
        /// Overload for events with neither a document nor data, used when activation events arrive
        /// with a null document.
        /// </summary>
        private void InvokeReactors([NotNull] CadEnvironmentAction<IDocManagerReactor> action)
        {
            using var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);

            foreach (var reactor in _docManagerReactors)
            {
                try
                {
                    action(env, reactor);
                }
                catch (Exception ex)
                {
                    if (!CadApplication.OnUnhandledException(this, ex)) throw;
                }
            }
        }
        
        /// <summary>
        /// Overload for events that carry only a document. The cookie lifetime and exception
        /// handling match the generic document overload.
        /// </summary>
        private void InvokeReactors(
            [NotNull] CadEnvironmentAction<IDocManagerReactor, CadDocumentCookie> action,
            [NotNull] ICadDocument document)
        {
            using var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
            var docCookie = new CadDocumentCookie(document, true);
            
            try
            {
                foreach (var reactor in _docManagerReactors)
                {
                    try
                    {
                        action(env, reactor, docCookie);
                    }
                    catch (Exception ex)
                    {
                        if (!CadApplication.OnUnhandledException(this, ex)) throw;
                    }
                }
            }
            finally
            {
                docCookie.Dispose();
            }
        }
    }
}
