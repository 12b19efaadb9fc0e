// Stand-in for the CAD program's per-document input point manager: each point read for a prompt or a drag
// goes to the gate's input point filter (it may change the point) and then to its monitors, the entities
// under the last point are kept, and the gate's input context reactors hear the document leave the
// quiescent state when a command starts and enter it again when the command is over.
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.InputContextReactors;
using Prisarix.CadInterop.Reactors.InputPointFiltering;
using Prisarix.CadInterop.Reactors.InputPointMonitoring;
using Prisarix.CadInterop.Services;

namespace CadHost;

internal sealed class HostInputPointManager : IInputPointManager
{
    private readonly CadHostApplication _host;
    private readonly HostDocument _document;
    private readonly InputContextReactorInternal _contextReactors;
    private readonly InputPointMonitorInternal _monitors;
    private readonly InputPointFilterInternal _filter;
    private CadPoint3D _lastPoint;
    private ObjectId[] _underLastPoint = [];

    internal HostInputPointManager(CadHostApplication host, HostDocument document)
    {
        _host = host;
        _document = document;
        _contextReactors = new InputContextReactorInternal(host.Provider, host.Logger);
        _monitors = new InputPointMonitorInternal(host.Provider, host.Logger);
        _filter = new InputPointFilterInternal(host.Provider, host.Logger);
    }

    /// <summary>A point read for the document: filtered, then monitored; returns the point as the filter left it.</summary>
    internal static CadPoint3D Input(CadDocumentCookie document, CadPoint3D point) =>
        ((HostInputPointManager)document.Document.InputPointManager).Process(document, point);

    /// <summary>A command starts in the active document: it leaves the quiescent state. Returns the manager to call back when it is over.</summary>
    internal static HostInputPointManager LeaveQuiescentState(CadHostApplication host)
    {
        if (host.Documents.Active is not { } document)
            return null;

        document.InputPoints._contextReactors.EndQuiescentState();
        return document.InputPoints;
    }

    /// <summary>The command is over: the document enters the quiescent state again, unless the command closed it.</summary>
    internal void EnterQuiescentState()
    {
        if (_host.Documents.GetDocuments().Contains(_document))
            _contextReactors.BeginQuiescentState();
    }

    private CadPoint3D Process(CadDocumentCookie document, CadPoint3D raw)
    {
        var point = raw;
        var under = HostSelectionSetManager.EntitiesAt(_document, raw);
        var filtered = _filter.ProcessInputPoint(new InputPointFilterParameters(
            null, document, false, default, _lastPoint, raw, raw, raw, raw, under, Marks(under), [], [], default, string.Empty));
        if (filtered.ChangedPoint)
        {
            point = filtered.NewPoint;
            under = HostSelectionSetManager.EntitiesAt(_document, point);
        }

        _monitors.MonitorInputPoint(new InputPointMonitorParameters(
            null, document, filtered.ChangedPoint, default, _lastPoint, raw, raw, raw, raw, under, Marks(under), [], [], point, string.Empty));
        _lastPoint = raw;
        _underLastPoint = under;
        return point;
    }

    /// <summary>The stand-in CAD draws no sub-entities: each entity under the point has an empty marker.</summary>
    private static GsMarker[] Marks(ObjectId[] entities) => new GsMarker[entities.Length];

    public void AddInputContextReactor(IInputContextReactor inputContextReactor) => _contextReactors.AddInputContextReactor(inputContextReactor);

    public void RemoveInputContextReactor(IInputContextReactor inputContextReactor) => _contextReactors.RemoveInputContextReactor(inputContextReactor);

    public void AddInputPointMonitor(IInputPointMonitor inputPointMonitor) => _monitors.AddInputPointMonitor(inputPointMonitor);

    public void RemoveInputPointMonitor(IInputPointMonitor inputPointMonitor) => _monitors.RemoveInputPointMonitor(inputPointMonitor);

    public void SetInputPointFilter(IInputPointFilter inputPointFilter) => _filter.SetInputPointFilter(inputPointFilter);

    public void RemoveInputPointFilter() => _filter.RemoveInputPointFilter();

    public EntitiesUnderCursorMonitorData GetCurrentMonitorData() => new(_underLastPoint, Marks(_underLastPoint));

    /// <summary>The document is gone: the gate's reactor classes of the document are disposed.</summary>
    internal void Dispose()
    {
        _contextReactors.Dispose();
        _monitors.Dispose();
        _filter.Dispose();
    }
}
