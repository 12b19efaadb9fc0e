/*
 * Supplies a context menu for a set of selected objects and handles the command chosen from it.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.EditorContextMenu;

[PublicAPI]
public interface IEditorUIContextMenu
{
    [NotNull]
    IContextMenu GetContextMenu(CadEnvironment cadEnvironment, [NotNull] ObjectId[] objIds);

    /// <summary>
    /// This overload also receives subentity paths as a jagged array whose inner arrays are marked
    /// never null.
    /// </summary>
    [NotNull]
    IContextMenu GetContextMenu(
        CadEnvironment cadEnvironment,
        [NotNull] ObjectId[] objIds,
        [NotNull] [ItemNotNull] FullSubentityPath[][] fullSubentPaths);

    void OnCommand(CadEnvironment cadEnvironment, uint cmdIndex);
}
