/*
 * Internal factory for context menus; each call yields a disposable IContextMenuInternal that is
 * marked never null.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.EditorContextMenu;

[UsedImplicitly]
internal interface IContextMenuFactory
{
    [NotNull]
    IContextMenuInternal Create();
}
