/*
 * Read-only ref struct handed to an init method. It gets a fresh CadEnvironment from the provider
 * and carries both executors, the command-line manager, the CAD window handle and the locale code
 * page. As a ref struct, it cannot be stored in a class field, boxed or captured by a lambda. Its
 * Dispose method is internal, so only code in this assembly ends the CadEnvironment.
 */
using System;
using JetBrains.Annotations;
using Prisarix.CadInterop.Context;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop;

[PublicAPI]
public readonly ref struct InitParameters
{
    internal InitParameters (
        [NotNull] CadEnvironmentProvider cadEnvironmentProvider,
        [NotNull] IDispatcherCadContextExecutor dispatcherCadContextExecutor,
        [NotNull] IOnIdleCadContextExecutor onIdleCadContextExecutor,
        [NotNull] ICadCommandLineManager cadCommandLineManager,
        nint cadWindowHandle,
        int localeCodePage)
    {
        // The provider is not checked here. InitDelegate checks it before passing it in.
        Guard
            .ThrowIf
            .Argument
            .IsNull (dispatcherCadContextExecutor, nameof (dispatcherCadContextExecutor));

        Guard
            .ThrowIf
            .Argument
            .IsNull (onIdleCadContextExecutor, nameof (onIdleCadContextExecutor));

        Guard
            .ThrowIf
            .Argument
            .IsNull (cadCommandLineManager, nameof (cadCommandLineManager));

        // A zero window handle is rejected. This is the only value check besides the null checks.
        Guard
            .ThrowIf
            .Argument
            .IsIntPtrZero (cadWindowHandle, nameof (cadWindowHandle));

        CadEnvironment = cadEnvironmentProvider.Provide();
        DispatcherCadContextExecutor = dispatcherCadContextExecutor;
        OnIdleCadContextExecutor = onIdleCadContextExecutor;
        CadCommandLineManager = cadCommandLineManager;
        CadWindowHandle = cadWindowHandle;
        // The code page has no range check, so any int is accepted.
        LocaleCodePage = localeCodePage;
    }

    public CadEnvironment CadEnvironment { get; }

    [NotNull]
    public IDispatcherCadContextExecutor DispatcherCadContextExecutor { get; }

    [NotNull]
    public IOnIdleCadContextExecutor OnIdleCadContextExecutor { get; }

    [NotNull]
    public ICadCommandLineManager CadCommandLineManager { get; }

    public nint CadWindowHandle { get; }

    public int LocaleCodePage { get; }

    /// <summary>
    /// Called by the using in InitDelegate.InvokeInit after the init method returns or throws.
    /// </summary>
    internal void Dispose()
    {
        CadEnvironment.Dispose();
    }
}
