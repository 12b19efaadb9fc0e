/*
 * Reports whether a given log level is enabled, letting callers test before building a message.
 */
using JetBrains.Annotations;
using Prisarix.Common.Logging;

namespace Prisarix.CadInterop.Logging;

[PublicAPI]
public interface ILoggerLevelMonitor
{
    bool IsLevelEnabled(LogEventLevel level);
}
