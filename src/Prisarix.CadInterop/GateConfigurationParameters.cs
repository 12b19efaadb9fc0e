/*
 * Immutable bundle holding a logger, a logger-level monitor, a dispatcher, a memory-leak-tracking
 * flag and an optional client-code observer. The constructor checks the three required references
 * for null. The flag accepts any value, and the observer may be null.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Diagnostics;
using Prisarix.CadInterop.Logging;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Prisarix.CadInterop;

[PublicAPI]
public sealed class GateConfigurationParameters
{
    public GateConfigurationParameters (
        [NotNull] ILogger logger,
        [NotNull] ILoggerLevelMonitor loggerLevelMonitor,
        [NotNull] IPrisarixDispatcher dispatcher,
        bool memoryLeaksTrackingEnabled,
        [CanBeNull] IClientCodeObserver? clientCodeObserver = null)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull (logger, nameof (logger));

        // The checks run in a different order from the parameters, so when both loggerLevelMonitor
        // and dispatcher are null, the error names dispatcher.
        Guard
           .ThrowIf
           .Argument
           .IsNull (dispatcher, nameof (dispatcher));

        Guard
            .ThrowIf
            .Argument
            .IsNull (loggerLevelMonitor, nameof (loggerLevelMonitor));

        Logger = logger;
        LoggerLevelMonitor = loggerLevelMonitor;
        Dispatcher = dispatcher;
        MemoryLeaksTrackingEnabled = memoryLeaksTrackingEnabled;
        // Left null when the caller omits it, because it defaults to null and is not checked.
        ClientCodeObserver = clientCodeObserver;
    }

    [NotNull]
    public ILogger Logger { get; }

    [NotNull]
    public ILoggerLevelMonitor LoggerLevelMonitor { get; }

    [NotNull]
    public IPrisarixDispatcher Dispatcher { get; }

    public bool MemoryLeaksTrackingEnabled { get; }

    [CanBeNull]
    public IClientCodeObserver? ClientCodeObserver { get; }
}
