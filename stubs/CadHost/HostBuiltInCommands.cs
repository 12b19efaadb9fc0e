// Stand-in for the CAD program's own commands: built-in commands by name, run when no plug-in command has the typed name.
namespace CadHost; internal static class HostBuiltInCommands { internal static readonly Dictionary<string, Action<CadHostApplication>> Commands = new(StringComparer.OrdinalIgnoreCase); }
