/*
 * Keeps an environment, a logger and a context flag, and wraps all three in a new CadEnvironment
 * each time Provide is called. The flag defaults to true.
 */
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Prisarix.CadInterop;

[PublicAPI]
internal sealed class CadEnvironmentProvider
{
    [NotNull]
    private readonly CadEnvironmentInternal _environment;

    [NotNull]
    private readonly ILogger _logger;

    private readonly bool _isCadContext;

    internal CadEnvironmentProvider (
        [NotNull] CadEnvironmentInternal environment,
        [NotNull] ILogger logger,
        bool isCadContext = true)
    {
        _environment = environment;
        _logger = logger;
        _isCadContext = isCadContext;
    }

    /// <summary>
    /// Each call creates a separate CadEnvironment. InitParameters and UninitParameters each
    /// dispose the one they receive.
    /// </summary>
    public CadEnvironment Provide ()
    {
        return new CadEnvironment (_environment, _logger, _isCadContext);
    }
}
