// Stand-in for the CAD program's own commands (those no plug-in registers): a table by typed name that
// HostCommandManager asks before it reports an unknown command. Each host feature adds its commands here.
namespace CadHost;

internal static class HostBuiltInCommands
{
    internal static readonly Dictionary<string, Action<CadHostApplication>> BuiltIns = new(StringComparer.OrdinalIgnoreCase)
    {
        ["CONTEXTMENU"] = HostMenus.ShowContextMenu,
        ["CONTEXTMENUPICK"] = HostMenus.PickMenuItem,
        ["PALETTES"] = HostPaletteSets.List,
        ["PALETTESIZE"] = HostPaletteSets.Resize,
    };

    /// <summary>Runs a built-in command of that name, if there is one; its entries are closed and what fails in it is printed, as for any command.</summary>
    internal static bool TryRun(CadHostApplication host, string name)
    {
        if (!BuiltIns.TryGetValue(name, out var command))
            return false;

        try
        {
            command(host);
            host.Entries.Close();
        }
        catch (Exception e)
        {
            host.Output.WriteLine($"Command {name.ToUpperInvariant()} failed: {e.Message}");
        }

        return true;
    }
}
