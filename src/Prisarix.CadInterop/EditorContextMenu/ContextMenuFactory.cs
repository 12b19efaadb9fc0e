using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.CadInterop.CadInteropPools;

namespace Prisarix.CadInterop.EditorContextMenu;

/// <summary>
/// Provides a factory to create instances of <see cref="IContextMenu" /> interface.
/// </summary>
[PublicAPI]
public readonly ref struct ContextMenuFactory
{
    [ItemNotNull] [NotNull] private readonly List<IContextMenuInternal> _menus;
    [NotNull] private readonly IContextMenuFactory _contextMenuFactory;

    internal ContextMenuFactory([NotNull] IContextMenuFactory contextMenuFactory)
    {
        Guard.ThrowIf.Argument.IsNull(contextMenuFactory);
        _contextMenuFactory = contextMenuFactory;
        // Rented from a shared pool and handed back in Dispose; it must not be touched afterwards.
        _menus = CadInteropListPool<IContextMenuInternal>.Instance.Get();
    }

    /// <summary>
    /// Creates a new instance of <see cref="IContextMenu"/> interface implementator.
    /// </summary>
    /// <returns>An instance of <see cref="IContextMenu"/> interface implementator.</returns>
    [NotNull]
    public IContextMenu Create()
    {
        var menu = _contextMenuFactory.Create();
        // Tracked so Dispose disposes every menu created through this factory.
        _menus.Add(menu);
        return menu;
    }

    internal void Dispose()
    {
        // Menus are disposed in creation order before the list goes back to the pool.
        foreach (var menu in _menus)
            menu.Dispose();

        CadInteropListPool<IContextMenuInternal>.Instance.Return(_menus);
    }
}
