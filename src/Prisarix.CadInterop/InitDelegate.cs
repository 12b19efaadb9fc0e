/*
 * Stores the values an init call needs, and on each InvokeInit builds an InitParameters, binds the
 * given MethodInfo to the instance as a delegate taking InitParameters, and calls it. The
 * constructor checks only the provider. InitParameters checks the executors and command-line
 * manager for null and rejects a zero window handle, so those problems surface on the first
 * InvokeInit rather than at construction.
 */
using System;
using System.Reflection;
using JetBrains.Annotations;
using Prisarix.CadInterop.Context;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop;

[UsedImplicitly (ImplicitUseTargetFlags.Default | ImplicitUseTargetFlags.WithMembers)]
internal sealed class InitDelegate
{
    [NotNull]
    private readonly CadEnvironmentProvider _provider;

    [NotNull]
    private readonly IDispatcherCadContextExecutor _dispatcherCadContextExecutor;

    [NotNull]
    private readonly IOnIdleCadContextExecutor _onIdleCadContextExecutor;

    [NotNull]
    private readonly ICadCommandLineManager _cadCommandLineManager;

    private readonly nint _cadWindowHandle;

    private readonly int _localeCodePage;

    public InitDelegate (
        [NotNull] CadEnvironmentProvider cadEnvironmentProvider,
        [NotNull] IDispatcherCadContextExecutor dispatcherCadContextExecutor,
        [NotNull] IOnIdleCadContextExecutor onIdleCadContextExecutor,
        [NotNull] ICadCommandLineManager cadCommandLineManager,
        nint cadWindowHandle,
        int localeCodePage)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull (cadEnvironmentProvider, nameof (cadEnvironmentProvider));

        _provider = cadEnvironmentProvider;
        _dispatcherCadContextExecutor = dispatcherCadContextExecutor;
        _onIdleCadContextExecutor = onIdleCadContextExecutor;
        _cadCommandLineManager = cadCommandLineManager;
        _cadWindowHandle = cadWindowHandle;
        _localeCodePage = localeCodePage;
    }

    public void InvokeInit ([NotNull] MethodInfo methodInfo, [NotNull] object instance)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull (instance, nameof (instance));

        Guard
            .ThrowIf
            .Argument
            .IsNull (methodInfo, nameof (methodInfo));

        // using var disposes the parameters when InvokeInit exits, even if the init method throws,
        // and that disposes the CadEnvironment created for this call. Because InitParameters is a
        // ref struct, the init method cannot keep it after returning.
        using var parameters = new InitParameters (
                _provider,
                _dispatcherCadContextExecutor,
                _onIdleCadContextExecutor,
                _cadCommandLineManager,
                _cadWindowHandle,
                _localeCodePage);

        // The parameters are built before binding, so a binding failure still creates and disposes
        // a CadEnvironment. CreateDelegate throws ArgumentException if methodInfo cannot bind to
        // instance with a void (InitParameters) signature.
        var method = (InitInternalDelegate)
            Delegate.CreateDelegate (typeof (InitInternalDelegate), instance, methodInfo);

        method (parameters);
    }

    private delegate void InitInternalDelegate (InitParameters parameters);
}
