/*
 * Holds at most one input point filter and passes each input point to it, along with a
 * CadEnvironment created for that call. When no filter is set, or the filter throws and
 * CadApplication.OnUnhandledException returns true, a fixed fallback result is returned instead.
 * Replacing a filter needs RemoveInputPointFilter first. Removal and disposal only clear the
 * field.
 */
using JetBrains.Annotations;

using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Logging;
using Prisarix.Scaffolding;

using System;

namespace Prisarix.CadInterop.Reactors.InputPointFiltering
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal sealed class InputPointFilterInternal : Disposable
    {
        [CanBeNull]
        private IInputPointFilter? _inputPointFilter;

        [NotNull]
        private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

        [NotNull]
        private readonly ILogger _logger;

        internal InputPointFilterInternal(
            [NotNull] CadEnvironmentInternalProvider environmentInternalProvider,
            [NotNull] ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(environmentInternalProvider, nameof(environmentInternalProvider));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _environmentInternalProvider = environmentInternalProvider;
            _logger = logger;
        }

        internal void SetInputPointFilter([NotNull] IInputPointFilter inputPointFilter)
        {
            Guard.ThrowIf.Argument.IsNull(inputPointFilter, nameof(inputPointFilter));
            ThrowIfDisposed();

            // Fails on any second set, even with the same instance.
            Guard.ThrowIf.Precondition.Failed(_inputPointFilter is null, "input point filter already set, only one filter can be active at a time");
            _inputPointFilter = inputPointFilter;
        }

        internal void RemoveInputPointFilter()
        {
            ThrowIfDisposed();

            // Unlike setting, removing is allowed when no filter is set.
            _inputPointFilter = null;
        }

        protected override void FreeManagedResources()
        {
            _inputPointFilter = null;
        }

        [NotNull]
        internal InputPointFilterResult ProcessInputPoint([NotNull] InputPointFilterParameters inputPointFilterParameters)
        {
            Guard.ThrowIf.Argument.IsNull(inputPointFilterParameters, nameof(inputPointFilterParameters));
            ThrowIfDisposed();

            if (_inputPointFilter is null)
            {
                // Fallback: ChangedPoint false, so CadPoint3D.Zero is not applied as the point;
                // DisplayOsnapGlyph true; tooltip unchanged with an empty string; Retry false.
                return new InputPointFilterResult(false, CadPoint3D.Zero, true, false, string.Empty, false);
            }

            try
            {
                // The environment lives only for this call and is disposed before the result is
                // returned.
                using var cadEnvironment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
                return ProcessInputPointFilterCallback(inputPointFilterParameters, cadEnvironment);
            }
            catch (Exception ex)
            {
                // Catches failures from creating or disposing the environment, and exceptions the
                // inner catch rethrew.
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }

                return new InputPointFilterResult(false, CadPoint3D.Zero, true, false, string.Empty, false);
            }
        }

        [NotNull]
        private InputPointFilterResult ProcessInputPointFilterCallback([NotNull] InputPointFilterParameters inputPointFilterParameters, CadEnvironment cadEnvironment)
        {
            // The guard checks the field again because this method reads it directly.
            Guard.ThrowIf.Field.IsNull(_inputPointFilter, nameof(_inputPointFilter));

            try
            {
                return _inputPointFilter.ProcessInputPoint(cadEnvironment, inputPointFilterParameters);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }

                // Same fallback as when no filter is set, so the point input goes on.
                return new InputPointFilterResult(false, CadPoint3D.Zero, true, false, string.Empty, false);
            }
        }
    }
}
