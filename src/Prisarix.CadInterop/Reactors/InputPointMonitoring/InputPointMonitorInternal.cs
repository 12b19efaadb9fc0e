/*
 * Keeps a list of input point monitors and, on each input point event, runs them in order against
 * one short-lived CAD environment, joining the tooltip text they ask to add. Adding and removing
 * swap in a new immutable array, so a pass already under way keeps iterating the list it started
 * with. Exceptions go to the application's unhandled-exception hook, which either rethrows them or
 * lets the call fall back to an empty result.
 */
using System;
using System.Collections.Immutable;
using System.Text;
using JetBrains.Annotations;
using Prisarix.Common.Logging;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Reactors.InputPointMonitoring;

using static Guard.ThrowIf;

/// <summary>Internal InputPointMonitor</summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class InputPointMonitorInternal :
    Disposable
{
    /// <summary>Cad environment internal provider</summary>
    [NotNull]
    private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

    /// <summary>Logger</summary>
    [NotNull]
    private readonly ILogger _logger;

    /// <summary>Input point monitors</summary>
    [ItemNotNull]
    private ImmutableArray<IInputPointMonitor> _inputPointMonitors = ImmutableArray<IInputPointMonitor>.Empty;

    /// <summary>Constructor</summary>
    internal InputPointMonitorInternal(
        [NotNull] CadEnvironmentInternalProvider environmentInternalProvider,
        [NotNull] ILogger logger)
    {
        Argument.IsNull(environmentInternalProvider);
        Argument.IsNull(logger);
        _environmentInternalProvider = environmentInternalProvider;
        _logger = logger;
    }

    /// <summary>Adds monitor</summary>
    internal void AddInputPointMonitor([NotNull] IInputPointMonitor inputPointMonitor)
    {
        Argument.IsNull(inputPointMonitor);
        ThrowIfDisposed();
        // Duplicates are allowed: a monitor added twice runs twice per event, and each removal
        // takes out only one occurrence.
        _inputPointMonitors = _inputPointMonitors.Add(inputPointMonitor);
    }

    /// <summary>Removes monitor</summary>
    internal void RemoveInputPointMonitor([NotNull] IInputPointMonitor inputPointMonitor)
    {
        Argument.IsNull(inputPointMonitor);
        ThrowIfDisposed();
        // An unknown monitor is rejected with an exception rather than ignored.
        if (!_inputPointMonitors.Contains(inputPointMonitor))
        {
            throw new ArgumentException("Inner collection has no current reactor");
        }

        _inputPointMonitors = _inputPointMonitors.Remove(inputPointMonitor);
    }

    /// <summary>Frees managed resources</summary>
    protected override void FreeManagedResources()
    {
        _inputPointMonitors = _inputPointMonitors.Clear();
    }

    /// <summary>Monitor input point</summary>
    [NotNull]
    internal InputPointMonitorResult MonitorInputPoint([NotNull] InputPointMonitorParameters inputPointMonitorParameters)
    {
        Argument.IsNull(inputPointMonitorParameters);
        ThrowIfDisposed();

        // With no monitors there is no tooltip text, and no environment is built.
        if (_inputPointMonitors.IsEmpty)
        {
            return new InputPointMonitorResult(false, string.Empty);
        }

        try
        {
            using var environment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
            return ProcessInputPointMonitorCallback(inputPointMonitorParameters, environment);
        }
        catch (Exception exception)
        {
            // Catches failures in building or disposing the environment and per-monitor exceptions
            // the hook declined, so those declined exceptions reach the hook a second time.
            if (!CadApplication.OnUnhandledException(this, exception))
            {
                throw;
            }

            return new InputPointMonitorResult(false, string.Empty);
        }
    }

    /// <summary>
    /// Runs every monitor in list order and concatenates, with no separator, the strings of those
    /// that set AppendToTooltipString. For example, results (true, "A"), (false, "X"), (true, "B")
    /// give (true, "AB"). If the only appending monitor adds an empty string, the length stays 0
    /// and the result is (false, "").
    /// </summary>
    [NotNull]
    private InputPointMonitorResult ProcessInputPointMonitorCallback(
        [NotNull]
        InputPointMonitorParameters inputPointMonitorParameters,
        CadEnvironment cadEnvironment)
    {
        var sb = new StringBuilder();
        foreach (var monitor in _inputPointMonitors)
        {
            try
            {
                var result = monitor.MonitorInputPoint(cadEnvironment, inputPointMonitorParameters);
                if (result.AppendToTooltipString)
                {
                    sb.Append(result.AdditionalTooltipString);
                }
            }
            catch (Exception exception)
            {
                if (!CadApplication.OnUnhandledException(this, exception))
                {
                    throw;
                }

                // A handled failure ends the pass: later monitors are skipped and text already
                // collected from earlier ones is discarded.
                return new InputPointMonitorResult(false, string.Empty);
            }
        }

        return new InputPointMonitorResult(sb.Length != 0, sb.ToString());
    }
}
