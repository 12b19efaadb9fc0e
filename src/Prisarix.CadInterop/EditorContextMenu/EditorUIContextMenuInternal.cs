/*
 * Forwards context-menu requests to a wrapped IEditorUIContextMenu, opening an environment from
 * the provider per call and disposing it on return. Both GetContextMenu overloads require the menu
 * returned to implement IContextMenuInternal and return its detached value; OnCommand forwards a
 * command index likewise.
 */
using System;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.EditorContextMenu;

/// <summary>
/// This class is used internally and must not be used in an external code
/// </summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class EditorUIContextMenuInternal
{
    [NotNull] private IEditorUIContextMenu _editorUIContextMenu;
    [NotNull] private readonly CadEnvironmentProvider _provider;

    public EditorUIContextMenuInternal([NotNull] IEditorUIContextMenu editorUIContextMenu,
        [NotNull] CadEnvironmentProvider provider)
    {
        _editorUIContextMenu = editorUIContextMenu;
        _provider = provider;
    }

    public nuint GetContextMenu([NotNull] ObjectId[] objIds)
    {
        using var environment = _provider.Provide();
        // A null result also fails this pattern test and throws InvalidCastException.
        if (_editorUIContextMenu.GetContextMenu(environment, objIds) is not IContextMenuInternal contextMenuInternal)
            throw new InvalidCastException();
        
        // Detach runs while the environment is still open, since the using declaration disposes it
        // only at method exit.
        return contextMenuInternal.Detach();
    }

    public nuint GetContextMenu([NotNull] ObjectId[] objIds, [NotNull] [ItemNotNull] FullSubentityPath[][] fullSubentPaths)
    {
        using var environment = _provider.Provide();
        if (_editorUIContextMenu.GetContextMenu(environment, objIds, fullSubentPaths) is not IContextMenuInternal
            contextMenuInternal)
            throw new InvalidCastException();
        
        return contextMenuInternal.Detach();
    }

    public void OnCommand(uint cmdIndex)
    {
        using var environment = _provider.Provide();
        _editorUIContextMenu.OnCommand(environment, cmdIndex);
    }
}
