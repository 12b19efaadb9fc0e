// Stand-in for the CAD program's object context menus: menus that record their items, separators and pop-ups,
// the plug-ins' menus by the class of their custom objects, and the right click that shows the menu for the
// picked objects and sends the chosen item back to the plug-in.
using System.Globalization;
using Prisarix.CadInterop;
using Prisarix.CadInterop.EditorContextMenu;
using Prisarix.CadInterop.Objects.Primitives;

namespace CadHost;

internal sealed class HostMenus : IContextMenuFactory, IEditorUIContextMenuManager
{
    private readonly CadHostApplication _host;
    private readonly Dictionary<nint, (CadObjectDescriptor Class, EditorUIContextMenuInternal Menu)> _added = new();
    private readonly Dictionary<nuint, HostContextMenu> _detached = new();
    private readonly List<(EditorUIContextMenuInternal Owner, HostContextMenu Menu)> _shown = new();
    private nint _lastAdded;
    private nuint _lastDetached;

    internal HostMenus(CadHostApplication host) => _host = host;

    private static HostMenus Of(CadHostApplication host) => (HostMenus)host.Provider.CadEnvironment.EditorUIContextMenuManager;

    public IContextMenuInternal Create() => new HostContextMenu(this);

    public MenuDescriptor AddMenu(CadObjectDescriptor descriptor, IEditorUIContextMenu editorUIContextMenu)
    {
        ThrowIf.Argument.IsNull(descriptor);
        ThrowIf.Argument.IsNull(editorUIContextMenu);
        var menu = new MenuDescriptor(++_lastAdded);
        _added.Add(menu.MenuPtr, (descriptor, new EditorUIContextMenuInternal(editorUIContextMenu, _host.EnvironmentProvider)));
        return menu;
    }

    public void RemoveMenu(MenuDescriptor descriptor)
    {
        ThrowIf.Argument.IsNull(descriptor);
        if (!_added.Remove(descriptor.MenuPtr))
            throw new ArgumentException("The menu is not added", nameof(descriptor));
    }

    /// <summary>Takes over a menu the gate detached: the host owns it now and finds it by its handle.</summary>
    internal nuint Keep(HostContextMenu menu)
    {
        _detached.Add(++_lastDetached, menu);
        return _lastDetached;
    }

    /// <summary>The right click: picks objects at the points read, asks the menus added for their class, and lists them.</summary>
    internal static void ShowContextMenu(CadHostApplication host) => Of(host).Show();

    /// <summary>Sends the chosen item of the menu shown last to the plug-in whose menu holds it.</summary>
    internal static void PickMenuItem(CadHostApplication host) => Of(host).Pick();

    private void Show()
    {
        _shown.Clear();
        var ids = new List<ObjectId>();
        while (HostConsole.TryParsePoint(_host.Console.Ask("Select objects:"), out var point))
            ids.AddRange(HostSelectionSetManager.EntitiesAt(_host.Documents.Active, point, HostSelectionSetManager.Aperture).Take(1).Except(ids));

        foreach (var (descriptor, menu) in _added.Values.ToList())
        {
            if (ids.Count == 0 || !ids.All(id => HostCustomObjects.Current.IsOf(HostDatabase.Find(id), descriptor)))
                continue;
            var handle = menu.GetContextMenu(ids.ToArray());
            _shown.Add((menu, _detached[handle]));
            _detached.Remove(handle);
        }

        if (_shown.Count == 0)
            _host.Output.WriteLine("No context menu for the selection.");
        foreach (var (_, menu) in _shown)
            menu.Print(_host.Output, "");
    }

    private void Pick()
    {
        var answer = _host.Console.Ask("Menu item:");
        if (!uint.TryParse(answer, NumberStyles.None, CultureInfo.InvariantCulture, out var index))
            throw new ArgumentException($"\"{answer}\" is not a menu item index");

        var chosen = _shown.FirstOrDefault(shown => shown.Menu.Holds(index));
        if (chosen.Menu == null)
            throw new ArgumentOutOfRangeException(nameof(index), index, "The menu shown has no such item");

        _shown.Clear();
        chosen.Owner.OnCommand(index);
    }
}

/// <summary>A menu of the stand-in CAD: keeps its items in order; a pop-up item holds a menu of its own.</summary>
internal sealed class HostContextMenu(HostMenus menus) : IContextMenuInternal
{
    private readonly List<(uint? Index, string Label, HostContextMenu PopUp)> _items = new();
    private bool _detached;
    private bool _destroyed;

    public void AppendMenuItem(uint index, string label)
    {
        ThrowIf.Argument.IsNull(label);
        ThrowIfDestroyed();
        _items.Add((index, label, null));
    }

    public void AppendSeparator()
    {
        ThrowIfDestroyed();
        _items.Add((null, null, null));
    }

    public IContextMenu AppendPopupMenuItem(string label)
    {
        ThrowIf.Argument.IsNull(label);
        ThrowIfDestroyed();
        var popUp = new HostContextMenu(menus);
        _items.Add((null, label, popUp));
        return popUp;
    }

    public nuint Detach()
    {
        ThrowIfDestroyed();
        _detached = true;
        return menus.Keep(this);
    }

    /// <summary>A menu not detached is destroyed with the environment that made it; a detached one belongs to the host.</summary>
    public void Dispose() => _destroyed = !_detached;

    internal bool Holds(uint index) => _items.Any(item => item.Index == index || item.PopUp?.Holds(index) == true);

    internal void Print(TextWriter output, string indent)
    {
        foreach (var (index, label, popUp) in _items)
        {
            output.WriteLine(popUp != null ? $"{indent}{label} >" : label == null ? $"{indent}---" : $"{indent}{index} {label}");
            popUp?.Print(output, indent + "  ");
        }
    }

    private void ThrowIfDestroyed()
    {
        if (_destroyed)
            throw new ObjectDisposedException(nameof(IContextMenu), "The context menu is destroyed");
    }
}
