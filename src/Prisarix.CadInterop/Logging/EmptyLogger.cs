/*
 * A logger that discards every message, for places where an ILogger is required but no output is
 * wanted.
 */
using JetBrains.Annotations;
using Prisarix.Common.Logging;

namespace Prisarix.CadInterop.Logging
{
	internal sealed class EmptyLogger : ILogger
	{
		/// <summary>
		/// Shared instance. The private constructor keeps it the only one.
		/// </summary>
		[NotNull]
		public static readonly EmptyLogger Instance = new EmptyLogger();

		private EmptyLogger()
		{ }

		public void Log(LogEventLevel level, string message)
		{ }

		public void Log<T>(LogEventLevel level, string format, T parameter)
		{ }

		public void Log<T1, T2>(LogEventLevel level, string format, T1 parameter1, T2 parameter2)
		{ }

		public void Log<T1, T2, T3>(LogEventLevel level, string format, T1 parameter1, T2 parameter2, T3 parameter3)
		{ }

		public void Log(LogEventLevel level, string format, params object[] parameters)
		{ }
	}
}
