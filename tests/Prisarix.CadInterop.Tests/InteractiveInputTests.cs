/*
 * Tests interactive input in the in-process host: selection by point, box, window, crossing, fence
 * and polygons; jigs that draw entities while sampling dragged positions; and input point filters,
 * monitors and context reactors. One plug-in holds all the commands. DRAW fills a map from
 * appended ids to letters, which SEL reads later, and PICK keeps a document cookie that KEPT uses
 * after PICK has ended. Exceptions thrown inside callbacks are routed to the UnhandledException
 * event, and the plug-in records them for the tests to check.
 */
using System.Globalization;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Jiging;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.InputContextReactors;
using Prisarix.CadInterop.Reactors.InputPointFiltering;
using Prisarix.CadInterop.Reactors.InputPointMonitoring;
using Prisarix.CadInterop.Reactors.SelectionSetReactor;
using Xunit;

namespace Prisarix.CadInterop.Tests;

public sealed class InteractiveInputTests
{
    public sealed class InputPlugin : ISelectionSetReactor, IInputPointFilter, IInputPointMonitor, IInputContextReactor
    {
        public void Init(InitParameters parameters)
        {
            var commands = parameters.CadEnvironment.CadCommandManager;
            commands.AddCadCommand(new ModalCadCommand("T", "DRAW", "", ModalCadCommandType.Modal, Draw));
            commands.AddCadCommand(new ModalCadCommand("T", "SEL", "", ModalCadCommandType.Modal, Select));
            commands.AddCadCommand(new ModalCadCommand("T", "ONE", "", ModalCadCommandType.Modal,
                (env, document) => env.InputManager.Print(document.SelectionSetManager.SelectOneTopLevelEntity("Pick:", out _).ToString())));
            commands.AddCadCommand(new ModalCadCommand("T", "JIG", "", ModalCadCommandType.Modal, Jig));
            commands.AddCadCommand(new ModalCadCommand("T", "WATCH", "", ModalCadCommandType.Modal, Watch));
            commands.AddCadCommand(new ModalCadCommand("T", "PICK", "", ModalCadCommandType.Modal, Pick));
            commands.AddCadCommand(new ModalCadCommand("T", "KEPT", "", ModalCadCommandType.Modal,
                (env, _) => env.InputManager.Print(Record.Exception(() => _kept.GetCurrentMonitorData())?.GetType().Name ?? "answered")));
            // An exception thrown by a callback or a command then lands in Unhandled instead of
            // stopping the host. Uninit removes the handler.
            parameters.CadEnvironment.UnhandledException += OnUnhandled;
        }

        public void Uninit(UninitParameters parameters) => parameters.CadEnvironment.UnhandledException -= OnUnhandled;

        private void OnUnhandled(object sender, CadUnhandledExceptionEventArgs e)
        {
            // Keeps only the message. Setting IsHandled lets the host carry on with the next
            // command.
            Unhandled.Add(((Exception)e.ExceptionObject).Message);
            e.IsHandled = true;
        }

        public readonly List<string> Unhandled = new();

        /// <summary>
        /// Saved by PICK and used by KEPT after PICK has finished.
        /// </summary>
        private InputPointManagerCookie _kept;

        /// <summary>
        /// Filled by DRAW and read by SEL, so SEL needs DRAW to have run first on the same plug-in
        /// instance.
        /// </summary>
        private readonly Dictionary<ObjectId, string> _names = new();

        /// <summary>Draws, with jigs, a line L, a circle C and a line M in the current space.</summary>
        private void Draw(CadEnvironment env, CadDocumentCookie document)
        {
            Line(env, document, "L");
            // The center comes from a point. The radius is the distance from that center to the
            // next answer, so 10,0 and then 11,0 give 1.
            using (var jig = env.JigFactory.Create<IDbCircle>())
            {
                _ = jig.AcquirePoint(out var center, out _, document, new DragPrompt("Center:"), JigCursorType.Crosshair, 0, (circle, p, _) => circle.Center = p);
                _ = jig.AcquireDistance(out _, center, new DragPrompt("Radius:"), JigCursorType.RubberBand, 0, (circle, r) => circle.Radius = r);
                _names[jig.Append()] = "C";
            }

            Line(env, document, "M");
        }

        private void Line(CadEnvironment env, CadDocumentCookie document, string name)
        {
            using var jig = env.JigFactory.Create<IDbLine>();
            _ = jig.AcquirePoint(out _, out _, document, new DragPrompt("Start:"), JigCursorType.Crosshair, 0, (line, p, _) => line.StartPoint = p);
            _ = jig.AcquirePoint(out _, out _, document, new DragPrompt("End:"), JigCursorType.RubberBand, 0, (line, p, _) => line.EndPoint = p);
            _names[jig.Append()] = name;
        }

        private void Select(CadEnvironment env, CadDocumentCookie document)
        {
            var names = _names;
            // Joins the letters of a set's ids, or gives "none" when the call returned false.
            string Names(bool selected, SelectionSet set) => selected ? string.Join(" ", set.Ids.ToList().Select(id => names[id])) : "none";
            static CadPoint3D[] Points(params double[] xy) => xy.Chunk(2).Select(p => new CadPoint3D(p[0], p[1], 0)).ToArray();

            var selection = document.SelectionSetManager;
            // Added before the selections run. The test sees one "selection changed 2" line,
            // caused by SetSelectionSet with the two ids of many.
            env.SelectionSetReactorRegister.AddReactor(document, this);
            // With the standard drawing, L spans x 0..4 at y 0, C spans x 9..11 and y -1..1, and M
            // spans x 19..21 and y 4..6. The window from -1,-1 to 12,2 encloses L and C.
            var results = new List<string>
            {
                selection.SelectOneTopLevelEntity("Pick:", out var one) ? names[one] : "none",
                Names(selection.SelectManyAnyLevelEntities("Select:", false, out var many), many),
                Names(selection.InBoxSelection("Box:", false, out var box), box),
                Names(selection.InWindowSelection(new CadPoint3D(-1, -1, 0), new CadPoint3D(12, 2, 0), out var window), window),
                Names(selection.CrossingSelection(new CadPoint3D(5, -3, 0), new CadPoint3D(9.5, 6, 0), out var crossing), crossing),
                Names(selection.InFenceSelection(Points(2, -1, 2, 1, 20, 7, 20, 3), out var fence), fence),
                Names(selection.InWindowPolygonSelection(Points(-1, -2, 12, -2, 5.5, 20), out var inPolygon), inPolygon),
                Names(selection.CrossingPolygonSelection(Points(3, -1, 6, -1, 6, 1, 3, 1), out var crossingPolygon), crossingPolygon),
            };
            // Reading the set back gives the final "C M".
            selection.SetSelectionSet(many);
            selection.GetSelectionSet(out var current);
            env.InputManager.Print(string.Join("|", results) + "|" + Names(true, current));
        }

        private static void Jig(CadEnvironment env, CadDocumentCookie document)
        {
            var samples = 0;
            IDbLine drawn = null;
            using var jig = env.JigFactory.Create<IDbLine>();
            // Counts the sampler calls and keeps the line the sampler is given. The method later
            // compares that line with the appended entity.
            var from = jig.AcquirePoint(out var start, out _, document, new DragPrompt("From:"), JigCursorType.Crosshair, 0, (line, point, _) =>
            {
                samples++;
                drawn = line;
                line.StartPoint = point;
            });
            // On cancel, start is NaN and the sampler was never called, printed as "Cancel NaN 0".
            if (from.DragStatus != DragStatus.Normal)
            {
                env.InputManager.Print($"{from.DragStatus} {start.X} {samples}");
                return;
            }

            // Only counts calls. The angle comes from the last position, 4,1 seen from 1,1, which
            // gives 0.
            var turn = jig.AcquireAngle(out var angle, start, new DragPrompt("Angle:"), JigCursorType.RubberBand, 0, (_, _) => samples++);
            // Places the end at the given distance along the angle. The position 4,5 is 5 from
            // 1,1, so the end is 6,1 and the extents run 1,1-6,1.
            var stretch = jig.AcquireDistance(out var length, start, new DragPrompt("Length:"), JigCursorType.RubberBand, 0, (line, distance) =>
            {
                samples++;
                line.EndPoint = new CadPoint3D(start.X + distance * Math.Cos(angle), start.Y + distance * Math.Sin(angle), 0);
            });
            var id = jig.Append();
            var extents = drawn.GetGeomExtents();
            env.InputManager.Print($"{turn.DragStatus} {stretch.DragStatus} {angle} {length} {extents.Min.X},{extents.Min.Y}-{extents.Max.X},{extents.Max.Y} " +
                                   $"{samples} {id.Equals(drawn.ObjectId)} {drawn.BlockId().Equals(document.Database.GetCurrentSpaceId())}");
        }

        /// <summary>
        /// All three registrations outlive WATCH, so points read by later commands pass through
        /// them. A second WATCH on the same document fails at SetInputPointFilter.
        /// </summary>
        private void Watch(CadEnvironment env, CadDocumentCookie document)
        {
            env.InputPointFilterRegister.SetInputPointFilter(document, this);
            env.InputPointMonitorRegister.AddInputPointMonitor(document, this);
            env.InputContextReactorRegister.AddInputContextReactor(document, this);
        }

        private void Pick(CadEnvironment env, CadDocumentCookie document)
        {
            // The cookie is kept past the command, and KEPT later gets ObjectDisposedException
            // from it.
            _kept = document.InputPointManager;
            var picked = env.InputManager.TryGetPoint(document, "Point:", out var point, out _);
            // Counts the entities under the point just read: 1 at 2,0, which is on L, and 0 at
            // -1,0.
            var under = document.InputPointManager.GetCurrentMonitorData().EntitiesWithGsMarks.Count;
            env.InputManager.Print($"{picked} {point.X},{point.Y} {under}");
        }

        public void SelectionChanged(CadEnvironment cadEnvironment, SelectionSet selectionSet, CadDatabaseId databaseId) =>
            cadEnvironment.InputManager.Print($"selection changed {selectionSet.Items.Count}");

        /// <summary>Snaps the point to the unit grid.</summary>
        public InputPointFilterResult ProcessInputPoint(CadEnvironment cadEnvironment, InputPointFilterParameters parameters)
        {
            cadEnvironment.InputManager.Print($"filter {parameters.RawPoint.X},{parameters.RawPoint.Y} {parameters.ApertureEntities.Length}");
            var snapped = new CadPoint3D(Math.Round(parameters.RawPoint.X), Math.Round(parameters.RawPoint.Y), Math.Round(parameters.RawPoint.Z));
            return new InputPointFilterResult(true, snapped, false, false, "", false);
        }

        /// <summary>Prints what it sees; a point left of the origin makes it throw.</summary>
        public InputPointMonitorResult MonitorInputPoint(CadEnvironment cadEnvironment, InputPointMonitorParameters parameters)
        {
            // Tests the raw point. When it throws, no monitor line appears, yet the read still
            // returns the filtered point.
            if (parameters.RawPoint.X < 0)
                throw new InvalidOperationException("monitor failed");
            cadEnvironment.InputManager.Print(
                $"monitor {parameters.ComputedPoint.X},{parameters.ComputedPoint.Y} {parameters.PointComputed} {parameters.ApertureEntities.Length}");
            return new InputPointMonitorResult(false, "");
        }

        /// <summary>
        /// The expected output shows "quiescent" when a command ends and "busy" when the next one
        /// starts.
        /// </summary>
        public void BeginQuiescentState(CadEnvironment cadEnvironment) => cadEnvironment.InputManager.Print("quiescent");

        public void EndQuiescentState(CadEnvironment cadEnvironment) => cadEnvironment.InputManager.Print("busy");
    }

    /// <summary>L from (0,0) to (4,0), C at (10,0) of radius 1, M from (19,4) to (21,6).</summary>
    private const string Drawing = "DRAW\n0,0\n4,0\n10,0\n11,0\n19,4\n21,6\n";

    /// <summary>
    /// The invariant culture makes coordinates print with a decimal point.
    /// </summary>
    public InteractiveInputTests() => CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

    [Fact]
    public void Selection_PicksEntitiesByTheirExtents_AndReactorsHearTheCurrentSetChange()
    {
        // The first six lines are DRAW's prompts. The pick at 2,0 gives L. The many-selection
        // takes 10,0 and the two points 19,4 and 21,6, then stops at the empty line. The box runs
        // from 12,2 to 3,-2.
        var output = Host.Lines(Host.Run(Drawing + "SEL\n2,0\n10,0\n19,4 21,6\n\n12,2\n3,-2\n", new InputPlugin()));

        Assert.Equal(new[] { "Pick:", "Select:", "Select:", "Select:", "Box:", "Other corner:", "selection changed 2" }, output[6..13]);
        Assert.Equal("L|C M|L C|L C|C|L M|L C|L|C M", output[13]);
    }

    [Fact]
    public void Selection_EmptyAnswerCancels()
    {
        Assert.Equal(new[] { "Pick:", "False" }, Host.Lines(Host.Run("ONE\n\n", new InputPlugin())));
    }

    [Fact]
    public void Jig_DrivesTheSamplerWithThePositionsRead_AndAppendsToTheCurrentSpace()
    {
        // An answer line can hold several drag positions, and the last one on the line is the
        // value taken. The test expects six sampler calls in all.
        var output = Host.Lines(Host.Run("JIG\n5,5 1,1 1,1\n1,3 4,1\n1,4 4,5\n", new InputPlugin()));

        Assert.Equal(new[] { "From:", "Angle:", "Length:", "Normal Normal 0 5 1,1-6,1 6 True True" }, output);
    }

    [Fact]
    public void Jig_EmptyAnswerCancelsTheDrag()
    {
        // The empty answer cancels the first drag.
        Assert.Equal(new[] { "From:", "Cancel NaN 0" }, Host.Lines(Host.Run("JIG\n\n", new InputPlugin())));
    }

    [Fact]
    public void InputPoints_GoThroughTheFilterAndMonitors_AroundQuiescentStates_AMonitorExceptionReachesUnhandledException()
    {
        var plugin = new InputPlugin();
        // The first PICK's point 2.2,0.3 is filtered to 2,0 on L. The second PICK's point -1.2,0
        // makes the monitor throw. KEPT then uses the stale cookie.
        var output = Host.Lines(Host.Run(Drawing + "WATCH\nPICK\n2.2,0.3\nPICK\n-1.2,0\nKEPT\n", plugin));

        Assert.Equal(new[]
        {
            "quiescent", "busy", "Point:", "filter 2.2,0.3 0", "monitor 2,0 True 1", "True 2,0 1", "quiescent",
            "busy", "Point:", "filter -1.2,0 0", "True -1,0 0", "quiescent", "busy", nameof(ObjectDisposedException), "quiescent",
        }, output[6..]);
        Assert.Equal(new[] { "monitor failed" }, plugin.Unhandled);
    }

    [Fact]
    public void InputPoints_SecondFilterIsRefused()
    {
        var plugin = new InputPlugin();
        // The second WATCH hits a document that already has a filter, and the throw reaches
        // OnUnhandled.
        Host.Run("WATCH\nWATCH\n", plugin);

        Assert.Contains("input point filter already set", Assert.Single(plugin.Unhandled));
    }
}
