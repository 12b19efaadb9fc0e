/*
 * Keeps an immutable list of input-context reactors and calls each one when a quiescent state
 * begins or ends, handing every reactor the same CadEnvironment built from the provider and
 * logger. Add and Remove assign a new array, so a loop already walking the old array is not
 * affected. Each reactor call has its own try: an exception goes to
 * CadApplication.OnUnhandledException and is rethrown only when that returns false. The outer try
 * in the Begin and End methods routes whatever escapes InvokeReactors the same way.
 */
using JetBrains.Annotations;

using Prisarix.Common.Logging;
using Prisarix.Scaffolding;

using System;
using System.Collections.Immutable;

namespace Prisarix.CadInterop.Reactors.InputContextReactors
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal sealed class InputContextReactorInternal : Disposable
    {
        [NotNull]
        private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

        [NotNull]
        private readonly ILogger _logger;

        /// <summary>
        /// Starts as Empty rather than default, so IsEmpty and foreach work before any Add.
        /// </summary>
        [ItemNotNull]
        private ImmutableArray<IInputContextReactor> _inputContextReactors = ImmutableArray<IInputContextReactor>.Empty;

        internal InputContextReactorInternal(
            [NotNull] CadEnvironmentInternalProvider environmentInternalProvider,
            [NotNull] ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(environmentInternalProvider, nameof(environmentInternalProvider));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _environmentInternalProvider = environmentInternalProvider;
            _logger = logger;
        }

        internal void AddInputContextReactor([NotNull] IInputContextReactor inputContextReactor)
        {
            Guard.ThrowIf.Argument.IsNull(inputContextReactor, nameof(inputContextReactor));
            ThrowIfDisposed();

            // Duplicates are kept, so a reactor added twice is called twice per event.
            _inputContextReactors = _inputContextReactors.Add(inputContextReactor);
        }

        internal void RemoveInputContextReactor([NotNull] IInputContextReactor inputContextReactor)
        {
            Guard.ThrowIf.Argument.IsNull(inputContextReactor, nameof(inputContextReactor));
            ThrowIfDisposed();

            // A reactor that was never added is an error here, not a silent no-op.
            if (!_inputContextReactors.Contains(inputContextReactor))
            {
                throw new ArgumentException("Inner collection has no current reactor");
            }

            // Removes only the first matching entry, so one call undoes one Add of a duplicate.
            _inputContextReactors = _inputContextReactors.Remove(inputContextReactor);
        }

        protected override void FreeManagedResources()
        {
            _inputContextReactors = _inputContextReactors.Clear();
        }

        internal void BeginQuiescentState()
        {
            ThrowIfDisposed();

            // Skips building a CadEnvironment when there is nobody to notify.
            if (_inputContextReactors.IsEmpty)
            {
                return;
            }

            try
            {
                InvokeReactors((env, r) => r?.BeginQuiescentState(env));
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        internal void EndQuiescentState()
        {
            ThrowIfDisposed();

            if (_inputContextReactors.IsEmpty)
            {
                return;
            }

            try
            {
                InvokeReactors((env, r) => r?.EndQuiescentState(env));
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        private void InvokeReactors([NotNull] CadEnvironmentAction<IInputContextReactor> action)
        {
            // One environment serves the whole pass and is disposed when the loop ends or an
            // exception leaves it.
            using var cadEnvironment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
            foreach (var inputContextReactor in _inputContextReactors)
            {
                try
                {
                    action(cadEnvironment, inputContextReactor);
                }
                catch (Exception ex)
                {
                    // When the handler returns true the loop moves on to the next reactor; when it
                    // returns false, the remaining reactors are skipped and the outer catch asks
                    // the handler again.
                    if (!CadApplication.OnUnhandledException(this, ex))
                    {
                        throw;
                    }
                }
            }
        }
    }
}
