/*
 * Holds one CadEnvironmentInternal that is set after construction and read later. Both accessors
 * call ThrowIfDisposed first, and reading before any value is set throws NullReferenceException.
 */
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop;

[UsedImplicitly (ImplicitUseTargetFlags.Default | ImplicitUseTargetFlags.WithMembers)]
internal sealed class CadEnvironmentInternalProvider : Disposable
{
    [CanBeNull]
    private CadEnvironmentInternal? _cadEnvironment;

    [NotNull]
    internal CadEnvironmentInternal CadEnvironment
    {
        get
        {
            ThrowIfDisposed();
            // Throwing here turns a read before the first set into an immediate failure instead of
            // a null that surfaces later.
            return _cadEnvironment ?? throw new System.NullReferenceException("_cadEnvironment");
        }

        set
        {
            ThrowIfDisposed();
            _cadEnvironment = value;
        }
    }
}
