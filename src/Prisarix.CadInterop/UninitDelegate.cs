/*
 * Works like InitDelegate for the uninit step. Each InvokeUninit builds an UninitParameters that
 * holds only a new CadEnvironment, binds the MethodInfo to the instance as a delegate taking it,
 * calls the delegate, and disposes the parameters afterward.
 */
using System;
using System.Reflection;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop;

[UsedImplicitly (ImplicitUseTargetFlags.Default | ImplicitUseTargetFlags.WithMembers)]
internal sealed class UninitDelegate
{
    [NotNull]
    private readonly CadEnvironmentProvider _provider;

    public UninitDelegate ([NotNull] CadEnvironmentProvider provider)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull (provider, nameof (provider));

        _provider = provider;
    }

    public void InvokeUninit ([NotNull] MethodInfo methodInfo, [NotNull] object instance)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull (instance, nameof (instance));

        Guard
           .ThrowIf
           .Argument
           .IsNull (methodInfo, nameof (methodInfo));

        // The parameters are created before binding and disposed on exit, so the CadEnvironment is
        // released even when binding or the uninit method throws.
        using var parameters = new UninitParameters (_provider);

        var method = (UninitInternalDelegate)
            Delegate.CreateDelegate (typeof (UninitInternalDelegate), instance, methodInfo);

        method (parameters);
    }

    private delegate void UninitInternalDelegate (UninitParameters parameters);
}
