// Stand-in for the CAD program: starts the gate, loads the plug-in assemblies named on the command line,
// and runs the commands typed on standard input, one a line; CADHOST_LOG sets the level of its log (Warning when unset).
using CadHost;
using Prisarix.CadInterop;
using Prisarix.Common.Logging;

var level = Enum.Parse<LogEventLevel>(Environment.GetEnvironmentVariable("CADHOST_LOG") ?? nameof(LogEventLevel.Warning));
var logger = new HostLogger(Console.Error, level);
var configuration = new GateConfigurationParameters(logger, logger, new HostDispatcher(), memoryLeaksTrackingEnabled: false, new HostClientCodeObserver(logger));
using var host = new CadHostApplication(configuration, Console.In, Console.Out);
foreach (var path in args)
    host.LoadAssembly(path);
host.Run();
