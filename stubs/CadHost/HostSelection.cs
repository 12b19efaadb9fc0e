// Stand-in for the CAD program's per-document selection: picks, window, crossing, fence and polygon
// selections of the current space's entities by their extents (in plan, X and Y), answered from the input
// lines (a point picks the topmost entity under it, two points "x,y x,y" pick a box: window left to right,
// crossing right to left; an empty answer ends a selection of many, a malformed one or an empty first answer
// cancels), the current selection set, whose changes go to the gate's selection-set reactors, and the entities the CAD's own picks find within a pick box.
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.SelectionSetReactor;

namespace CadHost;

internal sealed class HostSelectionSetManager : ISelectionSetManager
{
    private readonly CadHostApplication _host;
    private readonly HostDocument _document;
    private readonly SelectionSetReactorInternal _reactors;
    private SelectionSet _current = SelectionSet.Empty;

    internal HostSelectionSetManager(CadHostApplication host, HostDocument document)
    {
        _host = host;
        _document = document;
        _reactors = new SelectionSetReactorInternal(host.Provider, host.Logger);
    }

    /// <summary>The pick box of the CAD's own picks (context menus, object snaps), in drawing units: the stand-in has no view to measure it in pixels.</summary>
    internal const double Aperture = 1.0;

    /// <summary>The entities of the document's current space whose extents, grown by the aperture, hold the point, nearest and then topmost (last drawn) first.</summary>
    internal static ObjectId[] EntitiesAt(HostDocument document, CadPoint3D point, double aperture = 0) =>
        Boxes(document).Reverse().Select(b => (b.Id, Gap: b.Box.Gap(point.X, point.Y))).Where(b => b.Gap <= aperture)
            .OrderBy(b => b.Gap).Select(b => b.Id).ToArray();

    public void GetSelectionSet(out SelectionSet selectionSet) => selectionSet = _current;

    public void SetSelectionSet(SelectionSet selectionSet)
    {
        ThrowIf.Argument.IsStructNotInitialized(selectionSet.Items.IsValid, nameof(selectionSet));
        var changed = !Ids(_current).SequenceEqual(Ids(selectionSet));
        _current = selectionSet;
        if (changed)
            _reactors.SelectionChanged(selectionSet, _document.Database);
    }

    public bool SelectOne(string prompt, bool isCadContext, bool allowSubentities, out SelectionItem selectionItem)
    {
        ThrowIf.Argument.IsNull(prompt);
        selectionItem = default;
        if (!isCadContext || !HostConsole.TryParsePoint(_host.Console.Ask(prompt), out var point))
            return false;

        var picked = EntitiesAt(_document, point);
        if (picked.Length == 0)
            return false;
        selectionItem = new SelectionItem(picked[0]);
        return true;
    }

    public bool SelectMany(string prompt, bool allowEmpty, bool isCadContext, bool allowSubentities, out SelectionSet selectionSet)
    {
        ThrowIf.Argument.IsNull(prompt);
        selectionSet = SelectionSet.Empty;
        if (!isCadContext)
            return false;

        var selected = new List<ObjectId>();
        while (_host.Console.Ask(prompt) is { } answer)
        {
            if (!TryParsePicks(answer, out var picks))
                return false;
            selected.AddRange(picks.Length == 1 ? EntitiesAt(_document, picks[0]).Take(1) : InBox(picks[0], picks[1]));
        }

        return Result(selected, allowEmpty, out selectionSet);
    }

    public bool InBoxSelection(string prompt, bool allowEmpty, bool isCadContext, out SelectionSet selectionSet)
    {
        ThrowIf.Argument.IsNull(prompt);
        selectionSet = SelectionSet.Empty;
        if (!isCadContext || !HostConsole.TryParsePoint(_host.Console.Ask(prompt), out var first)
                          || !HostConsole.TryParsePoint(_host.Console.Ask("Other corner:"), out var second))
            return false;

        return Result(InBox(first, second), allowEmpty, out selectionSet);
    }

    public bool InWindowSelection(CadPoint3D min, CadPoint3D max, bool isCadContext, out SelectionSet selectionSet) =>
        Select(isCadContext, b => Box.Of(min, max).Holds(b), out selectionSet);

    public bool CrossingSelection(CadPoint3D min, CadPoint3D max, bool isCadContext, out SelectionSet selectionSet) =>
        Select(isCadContext, b => Box.Of(min, max).Overlaps(b), out selectionSet);

    public bool InWindowPolygonSelection(CadPoint3D[] polygon, bool isCadContext, out SelectionSet selectionSet)
    {
        ThrowIf.Argument.IsNull(polygon);
        return Select(isCadContext, b => b.Corners().All(c => Inside(polygon, c)) && !Edges(polygon, true).Any(b.CrossesEdges), out selectionSet);
    }

    public bool CrossingPolygonSelection(CadPoint3D[] polygon, bool isCadContext, out SelectionSet selectionSet)
    {
        ThrowIf.Argument.IsNull(polygon);
        return Select(isCadContext, b => b.Corners().Any(c => Inside(polygon, c)) || Edges(polygon, true).Any(b.Meets), out selectionSet);
    }

    public bool InFenceSelection(CadPoint3D[] fence, bool isCadContext, out SelectionSet selectionSet)
    {
        ThrowIf.Argument.IsNull(fence);
        return Select(isCadContext, b => Edges(fence, false).Any(b.Meets), out selectionSet);
    }

    public void AddReactor(ISelectionSetReactor selectionSetReactor) => _reactors.AddReactor(selectionSetReactor);

    public void RemoveReactor(ISelectionSetReactor selectionSetReactor) => _reactors.RemoveReactor(selectionSetReactor);

    /// <summary>The document is gone: the gate's selection-set reactor class of the document is disposed.</summary>
    internal void Dispose() => _reactors.Dispose();

    private static IEnumerable<ObjectId> Ids(SelectionSet selectionSet) => selectionSet.Items.AsEnumerable().Select(i => i.Id);

    /// <summary>A box picked from its first to its other corner: window left to right, crossing right to left.</summary>
    private IEnumerable<ObjectId> InBox(CadPoint3D first, CadPoint3D second)
    {
        var box = Box.Of(first, second);
        return Boxes(_document).Where(b => first.X <= second.X ? box.Holds(b.Box) : box.Overlaps(b.Box)).Select(b => b.Id);
    }

    private bool Select(bool isCadContext, Func<Box, bool> picks, out SelectionSet selectionSet)
    {
        selectionSet = SelectionSet.Empty;
        return isCadContext && Result(Boxes(_document).Where(b => picks(b.Box)).Select(b => b.Id), false, out selectionSet);
    }

    private static bool Result(IEnumerable<ObjectId> ids, bool allowEmpty, out SelectionSet selectionSet)
    {
        selectionSet = new SelectionSet(ids.Distinct().ToList());
        return allowEmpty || !selectionSet.Items.IsEmpty;
    }

    private static bool TryParsePicks(string answer, out CadPoint3D[] picks)
    {
        var parts = answer.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        picks = new CadPoint3D[parts.Length];
        for (var i = 0; i < parts.Length; i++)
        {
            if (!HostConsole.TryParsePoint(parts[i], out picks[i]))
                return false;
        }

        return parts.Length is 1 or 2;
    }

    /// <summary>The current space's entities that have extents, in drawing order.</summary>
    private static IEnumerable<(ObjectId Id, Box Box)> Boxes(HostDocument document)
    {
        var space = HostDatabase.Find(document.Database.GetCurrentSpaceId());
        foreach (var id in space.Children)
        {
            if (HostDatabase.TryFind(id, out var entity) && !entity.Erased && HostExtents.TryOf(entity, out var extents))
                yield return (id, Box.Of(extents.Min, extents.Max));
        }
    }

    private static IEnumerable<(CadPoint3D From, CadPoint3D To)> Edges(CadPoint3D[] points, bool closed)
    {
        for (var i = 0; i + 1 < points.Length; i++)
            yield return (points[i], points[i + 1]);
        if (closed && points.Length > 2)
            yield return (points[^1], points[0]);
    }

    /// <summary>Whether a point is inside a polygon (crossing number of a ray along +X).</summary>
    private static bool Inside(CadPoint3D[] polygon, (double X, double Y) point)
    {
        var inside = false;
        foreach (var (from, to) in Edges(polygon, true))
        {
            if (from.Y > point.Y != to.Y > point.Y
                && point.X < from.X + (point.Y - from.Y) * (to.X - from.X) / (to.Y - from.Y))
                inside = !inside;
        }

        return inside;
    }

    /// <summary>An extents box in plan.</summary>
    private readonly record struct Box(double MinX, double MinY, double MaxX, double MaxY)
    {
        internal static Box Of(CadPoint3D a, CadPoint3D b) =>
            new(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));

        internal bool Contains(double x, double y) => x >= MinX && x <= MaxX && y >= MinY && y <= MaxY;

        /// <summary>How far a point is outside the box along the farther axis; 0 inside.</summary>
        internal double Gap(double x, double y) => Math.Max(0, Math.Max(Math.Max(MinX - x, x - MaxX), Math.Max(MinY - y, y - MaxY)));

        internal bool Holds(Box other) => Contains(other.MinX, other.MinY) && Contains(other.MaxX, other.MaxY);

        internal bool Overlaps(Box other) => other.MinX <= MaxX && other.MaxX >= MinX && other.MinY <= MaxY && other.MaxY >= MinY;

        internal IEnumerable<(double X, double Y)> Corners() => [(MinX, MinY), (MaxX, MinY), (MaxX, MaxY), (MinX, MaxY)];

        /// <summary>Whether a segment has a point in the box.</summary>
        internal bool Meets((CadPoint3D From, CadPoint3D To) segment) =>
            Contains(segment.From.X, segment.From.Y) || Contains(segment.To.X, segment.To.Y) || CrossesEdges(segment);

        internal bool CrossesEdges((CadPoint3D From, CadPoint3D To) segment)
        {
            var corners = Corners().ToArray();
            for (var i = 0; i < corners.Length; i++)
            {
                if (Intersect((segment.From.X, segment.From.Y), (segment.To.X, segment.To.Y), corners[i], corners[(i + 1) % corners.Length]))
                    return true;
            }

            return false;
        }

        private static bool Intersect((double X, double Y) a, (double X, double Y) b, (double X, double Y) c, (double X, double Y) d)
        {
            double Cross((double X, double Y) o, (double X, double Y) p, (double X, double Y) q) => (p.X - o.X) * (q.Y - o.Y) - (p.Y - o.Y) * (q.X - o.X);
            bool Within((double X, double Y) o, (double X, double Y) p, (double X, double Y) q) =>
                Math.Min(o.X, p.X) <= q.X && q.X <= Math.Max(o.X, p.X) && Math.Min(o.Y, p.Y) <= q.Y && q.Y <= Math.Max(o.Y, p.Y);

            var d1 = Cross(c, d, a);
            var d2 = Cross(c, d, b);
            var d3 = Cross(a, b, c);
            var d4 = Cross(a, b, d);
            if ((d1 > 0 && d2 < 0 || d1 < 0 && d2 > 0) && (d3 > 0 && d4 < 0 || d3 < 0 && d4 > 0))
                return true;
            return d1 == 0 && Within(c, d, a) || d2 == 0 && Within(c, d, b) || d3 == 0 && Within(a, b, c) || d4 == 0 && Within(a, b, d);
        }
    }
}
