/*
 * Wraps a mouse-click reactor registrator in a stack-only ref struct. Register null-checks a
 * reactor and hands it to InitializeReactor, while Deregister calls ResetReactor without passing
 * any reactor.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Reactors.MouseClickReactor;

namespace Prisarix.CadInterop.Services;

[PublicAPI]
public ref struct MouseClickReactorRegistrator
{
    [NotNull]
    private readonly IMouseClickReactorRegistrator _mouseClickReactorRegistrator;

    internal MouseClickReactorRegistrator([NotNull] IMouseClickReactorRegistrator mouseClickReactorRegistrator)
    {
        _mouseClickReactorRegistrator = mouseClickReactorRegistrator;
    }

    /// <summary>
    /// Throws on a null reactor before the wrapped registrator is touched.
    /// </summary>
    public void Register([NotNull] IMouseClickReactor mouseClickReactor)
    {
        Guard.ThrowIf.Argument.IsNull(mouseClickReactor);
        _mouseClickReactorRegistrator.InitializeReactor(mouseClickReactor);
    }

    public void Deregister() => _mouseClickReactorRegistrator.ResetReactor();

    internal void Dispose()
    {
    }
}
