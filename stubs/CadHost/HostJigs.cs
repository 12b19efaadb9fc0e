// Stand-in for the CAD program's jigs: the native jig behind the gate's Jig<T>. A drag prints its prompt and
// reads one answer line: the cursor positions "x,y[,z]" it passes through, separated by spaces, the last one
// where it is picked; each position runs the plug-in's sampler. An empty or malformed answer cancels the drag.
// Append adds the jig's entity to the current space of its document; disposing the jig deletes the native one.
using Prisarix.CadInterop.Jiging;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace CadHost;

internal sealed class HostJigFactory(CadHostApplication host) : IJigFactory
{
    private readonly Dictionary<nint, HostJigController> _jigs = new();
    private long _lastJig;

    public IJig<T> Create<T>() where T : class, ICadDbEntity
    {
        var document = host.Documents.Active ?? throw new InvalidOperationException("No document is active");
        var jig = new Jig<T>(Delete, HostFactory.Create());
        var native = (nint)Interlocked.Increment(ref _lastJig);
        var controller = new HostJigController(host, document, (HostObject)(object)jig.Entity);
        _jigs.Add(native, controller);
        jig.NativeInstance = native;
        jig.JigController = controller;
        return jig;
    }

    private void Delete(nint jig)
    {
        if (!_jigs.Remove(jig, out var controller))
            throw new ArgumentException($"The stand-in CAD has no jig {jig}", nameof(jig));
        controller.Deleted = true;
    }
}

internal sealed class HostJigController(CadHostApplication host, HostDocument document, HostObject entity) : IJigController
{
    private CadPoint3D _cursor;

    internal bool Deleted { get; set; }

    public DragResult Drag(DragPrompt prompt, JigCursorType cursorType, UserInputControls inputControls, SamplerDelegate sampler)
    {
        ThrowIf.Argument.IsNull(prompt);
        ThrowIf.Argument.IsNull(sampler);
        ThrowIfDeleted();
        var positions = host.Console.Ask(prompt.BuildPrompt())?.Split(' ', StringSplitOptions.RemoveEmptyEntries) ?? [];
        var points = new CadPoint3D[positions.Length];
        for (var i = 0; i < positions.Length; i++)
        {
            if (!HostConsole.TryParsePoint(positions[i], out points[i]))
                return new DragResult(DragStatus.Cancel);
        }

        if (points.Length == 0)
            return new DragResult(DragStatus.Cancel);

        foreach (var point in points)
        {
            _cursor = point;
            if (sampler() == DragStatus.Cancel)
                return new DragResult(DragStatus.Cancel);
        }

        return new DragResult(DragStatus.Normal);
    }

    /// <summary>
    /// Each acquire here gives Normal at once, from the cursor position the drag answer last set,
    /// so a sampler never gets a cancel from it; in the CAD, the user can cancel a drag while a
    /// point, angle or distance is being acquired.
    /// </summary>
    public DragStatus AcquireAngle(out double angle, CadPoint3D basePoint)
    {
        angle = Math.Atan2(_cursor.Y - basePoint.Y, _cursor.X - basePoint.X);
        return DragStatus.Normal;
    }

    public DragStatus AcquireDistance(out double distance, CadPoint3D basePoint)
    {
        distance = HostConsole.Distance(basePoint, _cursor);
        return DragStatus.Normal;
    }

    public DragStatus AcquirePoint(out CadPoint3D point3D, out MonitorData monitorData, CadDocumentCookie document)
    {
        ThrowIf.Argument.IsNull(document);
        point3D = HostInputPointManager.Input(document, _cursor);
        monitorData = new MonitorData(default, default, HostSelectionSetManager.EntitiesAt((HostDocument)document.Document, point3D));
        return DragStatus.Normal;
    }

    public DragStatus AcquirePoint(out CadPoint3D point3D, out MonitorData monitorData, CadPoint3D basePoint, CadDocumentCookie document) =>
        AcquirePoint(out point3D, out monitorData, document);

    public ObjectId Append()
    {
        ThrowIfDeleted();
        if (!entity.Id.IsNull)
            throw new InvalidOperationException($"{entity} is already appended");

        HostDatabase.Find(document.Database.GetCurrentSpaceId()).As<IDbBlockTableRecordInternal>().AppendDbEntity(entity.As<ICadDbEntity>());
        return entity.Id;
    }

    private void ThrowIfDeleted()
    {
        if (Deleted)
            throw new ObjectDisposedException(nameof(HostJigController), "The jig is deleted");
    }
}
