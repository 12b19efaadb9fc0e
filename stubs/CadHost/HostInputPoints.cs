// Stand-in for the CAD program's per-document input point manager: each point read for a prompt or a drag
// goes to the input point filter (one at most; it may change the point) and then to the monitors, the
// entities under the last point are kept, and the input context reactors hear the document leave the
// quiescent state when a command starts and enter it again when the command is over.
using System.Runtime.CompilerServices;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.InputContextReactors;
using Prisarix.CadInterop.Reactors.InputPointFiltering;
using Prisarix.CadInterop.Reactors.InputPointMonitoring;
using Prisarix.CadInterop.Services;

namespace CadHost;

internal sealed class HostInputPointManager : IInputPointManager
{
    private static readonly ConditionalWeakTable<HostDocument, HostInputPointManager> Managers = new();
    private readonly CadHostApplication _host;
    private readonly HostDocument _document;
    private readonly List<IInputContextReactor> _contextReactors = new();
    private readonly List<IInputPointMonitor> _monitors = new();
    private IInputPointFilter _filter;
    private CadPoint3D _lastPoint;
    private ObjectId[] _underLastPoint = [];

    private HostInputPointManager(CadHostApplication host, HostDocument document)
    {
        _host = host;
        _document = document;
    }

    internal static HostInputPointManager Of(CadHostApplication host, HostDocument document) =>
        Managers.GetValue(document, d => new HostInputPointManager(host, d));

    /// <summary>A point read for the document: filtered, then monitored; returns the point as the filter left it.</summary>
    internal static CadPoint3D Input(CadDocumentCookie document, CadPoint3D point) =>
        ((HostInputPointManager)document.Document.InputPointManager).Process(document, point);

    /// <summary>A command starts in the active document: it leaves the quiescent state. Returns the manager to call back when it is over.</summary>
    internal static HostInputPointManager LeaveQuiescentState(CadHostApplication host)
    {
        if (host.Documents.Active is not { } document)
            return null;

        var manager = Of(host, document);
        manager.Notify(false);
        return manager;
    }

    internal void EnterQuiescentState() => Notify(true);

    private void Notify(bool quiescent)
    {
        if (_contextReactors.Count == 0)
            return;

        using var environment = new CadEnvironment(_host.Provider.CadEnvironment, _host.Logger, true);
        foreach (var reactor in _contextReactors.ToList())
        {
            if (quiescent)
                reactor.BeginQuiescentState(environment);
            else
                reactor.EndQuiescentState(environment);
        }
    }

    private CadPoint3D Process(CadDocumentCookie document, CadPoint3D raw)
    {
        var point = raw;
        var under = HostSelectionSetManager.EntitiesAt(_document, raw);
        if (_filter != null || _monitors.Count > 0)
        {
            using var environment = new CadEnvironment(_host.Provider.CadEnvironment, _host.Logger, true);
            var computed = false;
            if (_filter != null)
            {
                var filtered = _filter.ProcessInputPoint(environment, new InputPointFilterParameters(
                    null, document, false, default, _lastPoint, raw, raw, raw, raw, under, Marks(under), [], [], default, string.Empty));
                if (filtered.ChangedPoint)
                {
                    computed = true;
                    point = filtered.NewPoint;
                    under = HostSelectionSetManager.EntitiesAt(_document, point);
                }
            }

            foreach (var monitor in _monitors.ToList())
            {
                monitor.MonitorInputPoint(environment, new InputPointMonitorParameters(
                    null, document, computed, default, _lastPoint, raw, raw, raw, raw, under, Marks(under), [], [], point, string.Empty));
            }
        }

        _lastPoint = raw;
        _underLastPoint = under;
        return point;
    }

    /// <summary>The stand-in CAD draws no sub-entities: each entity under the point has an empty marker.</summary>
    private static GsMarker[] Marks(ObjectId[] entities) => new GsMarker[entities.Length];

    public void AddInputContextReactor(IInputContextReactor inputContextReactor) => Add(_contextReactors, inputContextReactor);

    public void RemoveInputContextReactor(IInputContextReactor inputContextReactor) => Remove(_contextReactors, inputContextReactor);

    public void AddInputPointMonitor(IInputPointMonitor inputPointMonitor) => Add(_monitors, inputPointMonitor);

    public void RemoveInputPointMonitor(IInputPointMonitor inputPointMonitor) => Remove(_monitors, inputPointMonitor);

    public void SetInputPointFilter(IInputPointFilter inputPointFilter)
    {
        ThrowIf.Argument.IsNull(inputPointFilter);
        if (_filter != null)
            throw new InvalidOperationException($"{_document.FileName} already has an input point filter");
        _filter = inputPointFilter;
    }

    public void RemoveInputPointFilter()
    {
        if (_filter == null)
            throw new InvalidOperationException($"{_document.FileName} has no input point filter");
        _filter = null;
    }

    public EntitiesUnderCursorMonitorData GetCurrentMonitorData() => new(_underLastPoint, Marks(_underLastPoint));

    private static void Add<T>(List<T> reactors, T reactor)
    {
        ThrowIf.Argument.IsNull(reactor);
        if (reactors.Contains(reactor))
            throw new ArgumentException($"The {typeof(T).Name} is already added", nameof(reactor));
        reactors.Add(reactor);
    }

    private static void Remove<T>(List<T> reactors, T reactor)
    {
        ThrowIf.Argument.IsNull(reactor);
        if (!reactors.Remove(reactor))
            throw new ArgumentException($"The {typeof(T).Name} is not added", nameof(reactor));
    }
}
