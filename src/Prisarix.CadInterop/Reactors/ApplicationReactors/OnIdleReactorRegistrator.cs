/*
 * A stack-only public front for the single idle reactor. It forwards to the internal registrator,
 * which throws if a reactor is already set or if there is none to reset. Only InitializeReactor
 * null-checks its argument here.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors;

[PublicAPI]
public readonly ref struct OnIdleReactorRegistrator
{
    [NotNull]
    private readonly IOnIdleReactorRegistrator _internalRegistrator;

    internal OnIdleReactorRegistrator([NotNull] IOnIdleReactorRegistrator internalRegistrator)
    {
        ThrowIf.Argument.IsNull(internalRegistrator);
        _internalRegistrator = internalRegistrator;
    }

    public void InitializeReactor([NotNull] IOnIdleReactor onIdleReactor)
    {
        ThrowIf.Argument.IsNull(onIdleReactor);
        _internalRegistrator.InitializeReactor(onIdleReactor);
    }

    public void ResetReactor()
    {
        _internalRegistrator.ResetReactor();
    }

    internal void Dispose()
    {
    }
}
