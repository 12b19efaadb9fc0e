// Stand-in for the CAD program's own commands: the commands the host itself runs by their typed name.
namespace CadHost;

internal static class HostBuiltInCommands
{
    internal static readonly Dictionary<string, Action<CadHostApplication>> Commands = new(StringComparer.OrdinalIgnoreCase);
}
