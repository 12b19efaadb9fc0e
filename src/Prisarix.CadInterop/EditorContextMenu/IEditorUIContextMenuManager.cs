/*
 * Internal registry of editor context menus, each tied to a CadObjectDescriptor.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.EditorContextMenu;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IEditorUIContextMenuManager
{
    /// <summary>
    /// The returned MenuDescriptor is what RemoveMenu takes, so the caller must keep it to
    /// unregister the menu.
    /// </summary>
    [NotNull]
    MenuDescriptor AddMenu(
        [NotNull] CadObjectDescriptor descriptor,
        [NotNull] IEditorUIContextMenu editorUIContextMenu);

    void RemoveMenu([NotNull] MenuDescriptor descriptor);
}
