// Stand-in for the CAD program's log: writes warnings and errors to the given writer.
using Prisarix.CadInterop.Logging;
using Prisarix.Common.Logging;

namespace CadHost;

public sealed class HostLogger(TextWriter writer, LogEventLevel minimum = LogEventLevel.Warning) : ILogger, ILoggerLevelMonitor
{
    public bool IsLevelEnabled(LogEventLevel level) => level >= minimum;

    public void Log(LogEventLevel level, string message)
    {
        if (IsLevelEnabled(level))
            writer.WriteLine($"[{level}] {message}");
    }

    public void Log<T>(LogEventLevel level, string format, T parameter) => Log(level, format, new object[] { parameter });

    public void Log<T1, T2>(LogEventLevel level, string format, T1 parameter1, T2 parameter2) => Log(level, format, new object[] { parameter1, parameter2 });

    public void Log<T1, T2, T3>(LogEventLevel level, string format, T1 parameter1, T2 parameter2, T3 parameter3) =>
        Log(level, format, new object[] { parameter1, parameter2, parameter3 });

    public void Log(LogEventLevel level, string format, params object[] parameters)
    {
        if (IsLevelEnabled(level))
            writer.WriteLine($"[{level}] {format} ({string.Join(", ", parameters)})");
    }
}
