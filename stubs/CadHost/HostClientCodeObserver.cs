// Stand-in for the CAD program's client-code observer, which watches when plug-in code runs and when it
// waits for the user: writes each notification to the host's log at Debug level.
using Prisarix.CadInterop.Diagnostics;
using Prisarix.Common.Logging;

namespace CadHost;

public sealed class HostClientCodeObserver(ILogger logger) : IClientCodeObserver
{
    public void ClientCodeEntered() => logger.Log(LogEventLevel.Debug, "Client code entered");

    public void ClientCodeExited() => logger.Log(LogEventLevel.Debug, "Client code exited");

    public void UserInputWaitStarted() => logger.Log(LogEventLevel.Debug, "User input wait started");

    public void UserInputWaitFinished() => logger.Log(LogEventLevel.Debug, "User input wait finished");
}
