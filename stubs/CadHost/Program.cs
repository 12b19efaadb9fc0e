// Stand-in for the CAD program: starts the gate, loads the plug-in assemblies named on the command line,
// and runs the commands typed on standard input, one a line.
using CadHost;
using Prisarix.CadInterop;

var logger = new HostLogger(Console.Error);
var configuration = new GateConfigurationParameters(logger, logger, new HostDispatcher(), memoryLeaksTrackingEnabled: false);
using var host = new CadHostApplication(configuration, Console.In, Console.Out);
foreach (var path in args)
    host.LoadAssembly(path);
host.Run();
