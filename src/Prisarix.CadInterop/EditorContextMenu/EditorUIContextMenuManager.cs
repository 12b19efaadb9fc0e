using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;

namespace Prisarix.CadInterop.EditorContextMenu;

/// <summary>
/// Provides an API to manage context menu items added to the CAD context menu.
/// </summary>
[PublicAPI]
public readonly ref struct EditorUIContextMenuManager
{
    [NotNull] private readonly IEditorUIContextMenuManager _editorUIContextMenuManager;

    internal EditorUIContextMenuManager([NotNull] IEditorUIContextMenuManager editorUIContextMenuManager)
    {
        Guard.ThrowIf.Argument.IsNull(editorUIContextMenuManager);
        _editorUIContextMenuManager = editorUIContextMenuManager;
    }

    /// <summary>
    /// Adds an <see cref="IEditorUIContextMenu"/> context menu to specified object types in specified menu groups.
    /// </summary>
    /// <param name="descriptor">Defines conditions to add the specified context menu.</param>
    /// <param name="editorUIContextMenu">An instance of the IEditorUIContextMenu designated for the specified object types and
    /// menu groups.</param>
    /// <returns>Descriptor that can be used to remove this menu from the context menu completely.</returns>
    [NotNull]
    public MenuDescriptor AddMenu([NotNull] CadObjectDescriptor descriptor, [NotNull] IEditorUIContextMenu editorUIContextMenu)
    {
        Guard.ThrowIf.Argument.IsNull(editorUIContextMenu);
        Guard.ThrowIf.Argument.IsNull(descriptor);
        
        return _editorUIContextMenuManager.AddMenu(descriptor, editorUIContextMenu);
    }

    /// <summary>
    /// Removes the previously added context menu.
    /// </summary>
    /// <param name="descriptor">The descriptor of the context menu to remove.
    /// This descriptor must not be used after removing the menu.</param>
    public void RemoveMenu([NotNull] MenuDescriptor descriptor)
    {
        Guard.ThrowIf.Argument.IsNull(descriptor);

        _editorUIContextMenuManager.RemoveMenu(descriptor);
    }

    internal void Dispose()
    {
    }
}
