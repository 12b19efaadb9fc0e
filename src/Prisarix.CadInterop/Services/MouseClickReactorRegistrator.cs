using JetBrains.Annotations;
using Prisarix.CadInterop.Reactors.MouseClickReactor;

namespace Prisarix.CadInterop.Services;

[PublicAPI]
public ref struct MouseClickReactorRegistrator
{
    [NotNull]
    private readonly IMouseClickReactorRegistrator _clickReactorInternal;

    internal MouseClickReactorRegistrator([NotNull] IMouseClickReactorRegistrator clickReactorInternal)
    {
        _clickReactorInternal = clickReactorInternal;
    }

    public void Register([NotNull] IMouseClickReactor mouseClickReactor)
    {
        Guard.ThrowIf.Argument.IsNull(mouseClickReactor);
        _clickReactorInternal.InitializeReactor(mouseClickReactor);
    }

    public void Deregister() => _clickReactorInternal.ResetReactor();

    internal void Dispose()
    {
    }
}
