/*
 * A stack-only public front for registering quit reactors. It null-checks each reactor and
 * forwards to the internal registrator, which throws when asked to unregister a reactor it does
 * not hold. The empty internal Dispose lets code in this assembly wrap it in a using statement.
 */
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors;

[PublicAPI]
public readonly ref struct QuitReactorRegistrator
{
    [NotNull]
    private readonly IQuitReactorRegistrator _quitReactorRegistratorInternal;

    internal QuitReactorRegistrator([NotNull] IQuitReactorRegistrator quitReactorRegistratorInternal)
    {
        ThrowIf.Argument.IsNull(quitReactorRegistratorInternal);
        _quitReactorRegistratorInternal = quitReactorRegistratorInternal;
    }

    public void Registrate([NotNull] IQuitReactor reactor)
    {
        ThrowIf.Argument.IsNull(reactor);
        _quitReactorRegistratorInternal.Registrate(reactor);
    }

    public void Unregistrate([NotNull] IQuitReactor reactor)
    {
        ThrowIf.Argument.IsNull(reactor);
        _quitReactorRegistratorInternal.Unregistrate(reactor);
    }

    internal void Dispose()
    {
    }
}
