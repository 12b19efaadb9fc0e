// Stand-in for the CAD program's command registry: registers the plug-ins' commands with the gate's
// CadCommandExecutor and runs them by their typed name, with the editor reactors' command events.
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;

namespace CadHost;

internal sealed class HostCommandManager : ICadCommandManager
{
    private readonly CadHostApplication _host;
    private readonly Dictionary<string, CadCommand> _commands = new(StringComparer.OrdinalIgnoreCase);

    internal HostCommandManager(CadHostApplication host) => _host = host;

    public void AddCadCommand(SessionCadCommand command) => Add(command, d => _host.CommandExecutor.MapCadCommand(d, command));

    public void AddCadCommand(ModalCadCommand command) => Add(command, d => _host.CommandExecutor.MapCadCommand(d, command));

    public void RemoveCadCommand(ICadCommand command)
    {
        ThrowIf.Argument.IsNull(command);
        _host.CommandExecutor.UnmapCadCommand(new CadCommandDescription(command));
        _commands.Remove(command.Name);
    }

    /// <summary>A CAD registers its commands anew here; the stand-in keeps them in its table, so nothing is left to do.</summary>
    public void Reinit()
    {
    }

    private void Add(CadCommand command, Action<CadCommandDescription> map)
    {
        ThrowIf.Argument.IsNull(command);
        map(new CadCommandDescription(command));
        _commands[command.Name] = command;
    }

    /// <summary>Runs a typed command line.</summary>
    internal void Run(string name)
    {
        if (!_commands.TryGetValue(name, out var command))
        {
            if (HostBuiltInCommands.Commands.TryGetValue(name, out var builtIn))
                builtIn(_host);
            else
                _host.Output.WriteLine($"Unknown command \"{name}\".");
            return;
        }

        _host.EditorReactor.CommandWillStart(command.Name);
        var failure = Try(() =>
        {
            var description = new CadCommandDescription(command);
            if (command is SessionCadCommand)
                _host.CommandExecutor.ExecuteSessionCadCommand(description);
            else
                RunModal(description, command.Name);
        });
        failure = Try(_host.Entries.Close) ?? failure;
        if (failure != null)
        {
            _host.Output.WriteLine($"Command {command.Name} failed: {failure.Message}");
            _host.EditorReactor.CommandFailed(command.Name);
            return;
        }

        _host.EditorReactor.CommandEnded(command.Name);
    }

    private static Exception Try(Action action)
    {
        try
        {
            action();
            return null;
        }
        catch (Exception e)
        {
            return e;
        }
    }

    private void RunModal(CadCommandDescription description, string name)
    {
        var document = _host.Documents.ActiveDocument();
        document.Lock(DocLockMode.Write, name);
        var cookie = new CadDocumentCookie(document);
        try
        {
            _host.CommandExecutor.ExecuteModalCadCommand(description, cookie);
        }
        finally
        {
            cookie.Dispose();
            document.Unlock();
        }
    }
}
