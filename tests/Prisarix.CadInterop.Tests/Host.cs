using CadHost;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Diagnostics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Prisarix.CadInterop.Tests;

/// <summary>Starts the stand-in CAD in-process, as its program does, with the test's plug-ins and input lines.</summary>
internal static class Host
{
    internal static string Run(string input, params object[] plugins) => Run(null, input, plugins);

    internal static string Run(IClientCodeObserver observer, string input, params object[] plugins) => Run(observer, new StringReader(input), plugins);

    /// <summary>Runs the host on input that a test types while it runs (the host waits for each line).</summary>
    internal static string Run(IClientCodeObserver observer, TextReader input, params object[] plugins)
    {
        var output = new StringWriter();
        var logger = new HostLogger(output);
        var configuration = new GateConfigurationParameters(logger, logger, new HostDispatcher(), false, observer);
        // Plug-ins are loaded before Run so their commands and reactors exist when the first input
        // line is read.
        using (var host = new CadHostApplication(configuration, input, output))
        {
            foreach (var plugin in plugins)
                host.Load(plugin);
            host.Run();
        }

        // Carriage returns are stripped so the expected text compares the same whichever line
        // ending the writer emits.
        return output.ToString().Replace("\r", "");
    }

    /// <summary>
    /// Blank lines are dropped, so test indexes count only the lines that were actually printed.
    /// </summary>
    internal static string[] Lines(string output) => output.Split('\n', StringSplitOptions.RemoveEmptyEntries);
}
