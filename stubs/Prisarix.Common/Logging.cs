// Stand-in for the maker's Prisarix.Common.Logging: the logger interface src/ implements and the calls it makes.
namespace Prisarix.Common.Logging
{
    public enum LogEventLevel
    {
        Verbose,
        Debug,
        Information,
        Warning,
        Error,
        Fatal
    }

    public interface ILogger
    {
        void Log(LogEventLevel level, string message);

        void Log<T>(LogEventLevel level, string format, T parameter);

        void Log<T1, T2>(LogEventLevel level, string format, T1 parameter1, T2 parameter2);

        void Log<T1, T2, T3>(LogEventLevel level, string format, T1 parameter1, T2 parameter2, T3 parameter3);

        void Log(LogEventLevel level, string format, params object[] parameters);
    }

    public static class LoggerExtensions
    {
        public static void Verbose<T>(this ILogger logger, string format, T parameter) =>
            logger.Log(LogEventLevel.Verbose, format, parameter);

        public static void Verbose<T1, T2>(this ILogger logger, string format, T1 parameter1, T2 parameter2) =>
            logger.Log(LogEventLevel.Verbose, format, parameter1, parameter2);

        public static void Verbose<T1, T2, T3>(this ILogger logger, string format, T1 parameter1, T2 parameter2, T3 parameter3) =>
            logger.Log(LogEventLevel.Verbose, format, parameter1, parameter2, parameter3);

        public static void Error<T>(this ILogger logger, string format, T parameter) =>
            logger.Log(LogEventLevel.Error, format, parameter);
    }
}
