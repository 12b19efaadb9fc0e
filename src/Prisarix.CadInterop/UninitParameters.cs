/*
 * Ref struct for an uninit method that gets a new CadEnvironment from the provider and disposes it
 * through an internal Dispose method. The provider is not checked here; UninitDelegate checks it.
 */
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop;

[PublicAPI]
public readonly ref struct UninitParameters
{
    internal UninitParameters ([NotNull] CadEnvironmentProvider cadEnvironmentProvider)
    {
        CadEnvironment = cadEnvironmentProvider.Provide();
    }

    public CadEnvironment CadEnvironment { get; }

    internal void Dispose()
    {
        CadEnvironment.Dispose();
    }
}
