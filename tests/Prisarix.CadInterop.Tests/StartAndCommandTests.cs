/*
 * Checks plug-in start-up and shutdown through Host.Run, and how the command manager maps commands
 * by name. LifecyclePlugin logs the environment's state at Init and Uninit, and CommandsPlugin
 * maps a modal command and two session commands, one of which removes the modal command again.
 */
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Xunit;

namespace Prisarix.CadInterop.Tests;

public sealed class StartAndCommandTests
{
    public sealed class LifecyclePlugin
    {
        public readonly List<string> Calls = new();

        /// <summary>
        /// Logs whether the environment already counts as initialized and whether a non-zero window
        /// handle was passed.
        /// </summary>
        public void Init(InitParameters parameters) =>
            Calls.Add($"init {parameters.CadEnvironment.IsInitialized} {parameters.CadWindowHandle != 0}");

        public void Uninit(UninitParameters parameters) => Calls.Add($"uninit {parameters.CadEnvironment.IsInitialized}");
    }

    [Fact]
    public void Host_StartsPluginsThroughTheGate_AndStopsThemWhenInputEnds()
    {
        var plugin = new LifecyclePlugin();

        // Empty input still runs Init, then Uninit once the input ends.
        Host.Run("", plugin);

        Assert.Equal(new[] { "init True True", "uninit True" }, plugin.Calls);
        // A plain object is refused with ArgumentException rather than started.
        Assert.Throws<ArgumentException>(() => Host.Run("", new object()));
    }

    public sealed class CommandsPlugin
    {
        /// <summary>
        /// Kept so that REMOVE can pass the very instance that was added.
        /// </summary>
        private ModalCadCommand _modal;

        public void Init(InitParameters parameters)
        {
            var commands = parameters.CadEnvironment.CadCommandManager;
            _modal = new ModalCadCommand("T", "HELLO", "", ModalCadCommandType.Modal,
                (env, document) => env.InputManager.Print($"hello {document.FileName}"));
            commands.AddCadCommand(_modal);
            commands.AddCadCommand(new SessionCadCommand("T", "SESSION", "", SessionCadCommandType.Session,
                env => env.InputManager.Print("session")));
            commands.AddCadCommand(new SessionCadCommand("T", "REMOVE", "", SessionCadCommandType.Session,
                env => env.CadCommandManager.RemoveCadCommand(_modal)));
            try
            {
                // The same group and name cannot be added again even as a session command; the
                // filter lets only the expected message through, so any other exception fails
                // Init.
                commands.AddCadCommand(new SessionCadCommand("T", "HELLO", "", SessionCadCommandType.Session, _ => { }));
                Assert.Fail("A command name is mapped once");
            }
            catch (Exception e) when (e.Message == "Command T::HELLO is already mapped as modal")
            {
            }
        }
    }

    [Fact]
    public void Commands_RunByName_AndAreGoneOnceRemoved()
    {
        var output = Host.Lines(Host.Run("hello\nSESSION\nREMOVE\nHELLO\nREMOVE\n", new CommandsPlugin()));

        Assert.Equal("hello Drawing1.dwg", output[0]);
        Assert.Equal("session", output[1]);
        Assert.Equal("Unknown command \"HELLO\".", output[2]);
        Assert.StartsWith("Command REMOVE failed: Command T::HELLO was not mapped", output[3]);
    }
}
