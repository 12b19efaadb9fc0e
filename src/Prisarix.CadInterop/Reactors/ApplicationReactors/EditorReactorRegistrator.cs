/*
 * A stack-only public front for registering editor reactors. It null-checks each reactor and
 * forwards the call to the internal registrator, which owns the list and raises errors for unknown
 * reactors. Its empty internal Dispose lets code in this assembly place it in a using statement.
 */
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors;

[PublicAPI]
public readonly ref struct EditorReactorRegistrator
{
    [NotNull] private readonly IEditorReactorRegistrator _editorReactorRegistrator;

    internal EditorReactorRegistrator([NotNull] IEditorReactorRegistrator editorReactorRegistrator)
    {
        ThrowIf.Argument.IsNull(editorReactorRegistrator);
        _editorReactorRegistrator = editorReactorRegistrator;
    }

    public void Registrate([NotNull] IEditorReactor reactor)
    {
        ThrowIf.Argument.IsNull(reactor);
        _editorReactorRegistrator.Registrate(reactor);
    }

    public void Unregistrate([NotNull] IEditorReactor reactor)
    {
        ThrowIf.Argument.IsNull(reactor);
        _editorReactorRegistrator.Unregistrate(reactor);
    }

    internal void Dispose()
    {
    }
}
