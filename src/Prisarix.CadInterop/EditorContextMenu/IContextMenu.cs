/*
 * Builds a context menu by appending items, separators and submenus.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.EditorContextMenu;

[PublicAPI]
public interface IContextMenu
{
    /// <summary>
    /// The index is a uint, the same type IEditorUIContextMenu.OnCommand receives as cmdIndex.
    /// </summary>
    void AppendMenuItem(uint index, [NotNull] string label);
    void AppendSeparator();

    /// <summary>
    /// Returns the new submenu, so a nested menu is built by appending to the returned object.
    /// </summary>
    [NotNull]
    IContextMenu AppendPopupMenuItem([NotNull] string label);
}
