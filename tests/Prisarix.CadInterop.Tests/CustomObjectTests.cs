/*
 * Tests custom entities and objects that a plug-in defines by subclassing the host's base classes.
 * Arrow draws a shaft, a red head and an optional label, offers two grips and a midpoint snap, and
 * files its two points, while Note keeps one string. ArrowPlugin registers both classes, adds
 * ARROW to make an arrow and a note and REREAD to save and reload the drawing, and logs
 * deserialization notices and unhandled exceptions into Seen. The static Throws and NoExtents
 * flags make hooks fail for the exception test, which resets them in a finally because every Arrow
 * reads them.
 */
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.CustomGrip;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.MText;
using Prisarix.CadInterop.Reactors.ObjectReactors;
using Xunit;

namespace Prisarix.CadInterop.Tests;

public sealed class CustomObjectTests
{
    /// <summary>A plug-in's custom entity: an arrow from Start to End, with its label at End if it has one.</summary>
    public sealed class Arrow(CadDbEntityBase.ICadContext context) : CadDbEntityBase(context)
    {
        /// <summary>
        /// Set by the plug-in right after creation; only these two points are filed, so Label is
        /// not written on save.
        /// </summary>
        public CadPoint3D Start, End;
        public string Label;

        /// <summary>
        /// Static, so they affect every Arrow in every test that runs while they are set.
        /// </summary>
        public static bool Throws, NoExtents;

        private static CadPoint3D Move(CadPoint3D p, CadVector3D by) => new(p.X + by.X, p.Y + by.Y, p.Z + by.Z);

        /// <summary>
        /// Draws the shaft in the entity's own colour, then pushes red traits that apply to the
        /// head and the label; the traits are disposed when the method returns.
        /// </summary>
        protected override bool SubWorldDraw(IGiWorldDraw draw, GraphicController graphicController)
        {
            if (Throws)
                throw new InvalidOperationException("arrow draw failed");
            draw.Geometry().WorldLine(Start, End);
            using var traits = draw.SubEntityTraits().NewTraits();
            traits.SetColor(new Color(255, 0, 0, ColorMode.Own));
            // The head runs from End one unit back along X and up along Y: End (4,2) gives the
            // second point 3,3.
            draw.Geometry().Polyline([End, Move(End, new CadVector3D(-1, 1, 0))], new CadVector3D(0, 0, 1));
            // The label is drawn only when Label is set and the creator returns text, at height 2
            // and placed at End.
            if (Label != null && graphicController.MTextCreator.TryCreate(new MTextData(Label, GetDatabase().GetCurrentTextStyleId()) { TextHeight = 2, Location = End }) is { } label)
                draw.DrawMText(label);
            return true;
        }

        /// <summary>
        /// Start then End; DwgInFields reads them in the same order.
        /// </summary>
        protected override void DwgOutFields(IDbFiler filer)
        {
            filer.WritePoint3D(Start);
            filer.WritePoint3D(End);
        }

        protected override void DwgInFields(IDbFiler filer)
        {
            // Either point missing fails the read with InvalidDataException instead of leaving the
            // arrow half filled.
            if (!filer.TryReadPoint3D(out Start) || !filer.TryReadPoint3D(out End))
                throw new InvalidDataException("arrow fields are missing");
        }

        /// <summary>
        /// Grip 0 is Start and grip 1 is End, the same numbering SubMoveGripPointsAt uses.
        /// </summary>
        protected override CadPoint3D[] SubGetGripPoints(GraphicController graphicController) => [Start, End];

        protected override void SubMoveGripPointsAt(int[] indices, CadVector3D offset)
        {
            // Throws unless the arrow is open for write, before any point moves.
            AssertWriteEnabled();
            // Index 0 moves Start and any other index moves End; moving grip 1 by 1,1 takes End
            // from 4,2 to 5,3.
            foreach (var i in indices)
                _ = i == 0 ? Start = Move(Start, offset) : End = Move(End, offset);
        }

        /// <summary>
        /// Only the midpoint mode answers, with Z forced to 0: Start 0,0 and End 5,3 give 2.5,1.5;
        /// every other mode returns no points.
        /// </summary>
        protected override CadPoint3D[] SubGetOsnapPoints(GraphicController graphicController, OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform) =>
            osnapMode == OsnapMode.OsModeMid ? [new((Start.X + End.X) / 2, (Start.Y + End.Y) / 2, 0)] : [];

        /// <summary>
        /// Box over both points in X and Y with Z at 0, so the arrow from 0,0 to 4,2 prints its max
        /// corner as 4,2; with NoExtents set it throws instead.
        /// </summary>
        protected override DbExtents SubGetGeomExtents(GraphicController graphicController) => NoExtents ? throw new InvalidOperationException("arrow has no extents") :
            new(new(Math.Max(Start.X, End.X), Math.Max(Start.Y, End.Y), 0), new(Math.Min(Start.X, End.X), Math.Min(Start.Y, End.Y), 0));

        /// <summary>
        /// DXF filing reuses the DWG field order.
        /// </summary>
        protected override void DxfOutFields(IDbFiler filer) => DwgOutFields(filer);
        protected override void DxfInFields(IDbFiler filer) => DwgInFields(filer);
        protected override bool DoNeedInvalidateGraphicParts() => false;
        protected override void InvalidateGraphicParts(GraphicController graphicController) { }
        protected override DrawableAttributes SubSetAttributes() => DrawableAttributes.DrawableNone;
        protected override void SubSetSelectionMarkersToWorld(IGsMarkerController gsMarkerController) { }
        protected override void SubViewportDraw(IGiViewportDraw giViewportDraw, ViewProps viewProps, GraphicController graphicController) { }
        protected override void SubSetSelectionMarkersToViewport(IGsMarkerController gsMarkerController) { }
        protected override void SubErase(bool erasing) { }
        /// <summary>
        /// Always lets the erase go ahead.
        /// </summary>
        protected override bool PreErase(bool erasing) => true;
        public override void CopyFrom(ICadDbObject obj) { }
        protected override void SubTransformBy(CadMatrix3D viewXform) { }
        protected override ICustomGripData[] SubGetCustomGripPoints(GraphicController graphicController, double viewUnitSize, int gripSize, CadVector3D viewDirection, int bitFlags) => [];
        protected override void SubMoveGripPointsAt(GraphicController graphicController, ICustomGripData[] gripAppData, CadVector3D offset, int bitFlags) { }
        protected override bool SubGetDynamicUCSPE(out GetDynamicUCSPEResult dynamicUCSPEResult, CadPlane viewPlane) { dynamicUCSPEResult = default; return false; }
        protected override FullSubentityPath[] SubGetSubentityPathsAtGsMarker(SubentityType type, GsMarker gsMark, CadPoint3D pickPoint, CadMatrix3D xform) => [];
        protected override GsMarker[] SubGetGsMarkersAtSubentityPath(FullSubentityPath fullSubentityPath) => [];
        protected override void SubTransformSubentityPathsBy(FullSubentityPath[] fullSubentityPaths, CadMatrix3D xform) { }
        protected override DbExtents SubGetSubentityPathGeomExtents(FullSubentityPath fullSubentityPath) => null;
        protected override void DragStatus(GraphicController graphicController, EntityDragStatus entityDragStatus) { }
        protected override void OnSetLayer(string layerName, bool doSubEntities, bool allowHiddenLayer) { }
    }

    /// <summary>A plug-in's custom object: a note kept in a dictionary.</summary>
    public sealed class Note(CadDbObjectBase.ICadContext context) : CadDbObjectBase(context)
    {
        /// <summary>
        /// Starts empty rather than null; ARROW sets it to "arrow notes".
        /// </summary>
        public string Text = "";

        protected override void DwgOutFields(IDbFiler filer) => filer.WriteString(Text);
        /// <summary>
        /// A missing string does not fail the read, unlike the arrow's points; the read's result is
        /// discarded.
        /// </summary>
        protected override void DwgInFields(IDbFiler filer) => _ = filer.TryReadString(out Text);
        protected override void DxfOutFields(IDbFiler filer) => DwgOutFields(filer);
        protected override void DxfInFields(IDbFiler filer) => DwgInFields(filer);
        protected override void SubErase(bool erasing) { }
        protected override bool PreErase(bool erasing) => true;
        protected override void CopyFrom(ICadDbObject obj) { }
    }

    /// <summary>Registers the arrow and the note, makes one (and zooms to the arrow with a margin), and listens to the deserialization and the unhandled exceptions.</summary>
    public sealed class ArrowPlugin : IDbObjectDeserializationReactor
    {
        /// <summary>
        /// Each entry is either "SenderType: message" from an unhandled exception or a
        /// deserialization notice, in the order they arrived.
        /// </summary>
        public readonly List<string> Seen = new();
        /// <summary>
        /// Copied into each exception event's IsHandled, which decides whether a failing hook fails
        /// its command.
        /// </summary>
        public bool Handle;
        /// <summary>
        /// Given to each new arrow as its Label; null means no label is drawn.
        /// </summary>
        public string Label;
        /// <summary>
        /// Descriptor returned by registering Arrow, used to look up the class's DXF name.
        /// </summary>
        private CadObjectDescriptor _class;

        public void Init(InitParameters parameters)
        {
            var environment = parameters.CadEnvironment;
            // Registered under PrxArrow; the database reports the class name as PRXARROW.
            _class = environment.CadDbObjectInheritorRegister.AddCadDbEntityInheritor(typeof(Arrow), "PrxArrow");
            environment.CadDbObjectInheritorRegister.AddCadDbObjectInheritor(typeof(Note));
            environment.DbObjectDeserializationReactorManager.AddDeserializationReactor(this);
            environment.UnhandledException += OnUnhandled;
            environment.CadCommandManager.AddCadCommand(new ModalCadCommand("T", "ARROW", "", ModalCadCommandType.Modal, Make));
            environment.CadCommandManager.AddCadCommand(new ModalCadCommand("T", "REREAD", "", ModalCadCommandType.Modal, Reread));
        }

        /// <summary>
        /// Removes the reactor and the handler that Init added, so a released plug-in gets no
        /// further events.
        /// </summary>
        public void Uninit(UninitParameters parameters)
        {
            parameters.CadEnvironment.DbObjectDeserializationReactorManager.RemoveDeserializationReactor(this);
            parameters.CadEnvironment.UnhandledException -= OnUnhandled;
        }

        /// <summary>
        /// Logs the sender's type name and the message; with Handle false the command fails with
        /// that message.
        /// </summary>
        private void OnUnhandled(object sender, CadUnhandledExceptionEventArgs e)
        {
            Seen.Add($"{sender.GetType().Name}: {((Exception)e.ExceptionObject).Message}");
            e.IsHandled = Handle;
        }

        /// <summary>
        /// Makes a blue arrow from 0,0 to 4,2 in the current space and prints its class name, layer
        /// and max corner, then zooms to its box. It then adds a Note under PRX_NOTE in the named
        /// objects dictionary and prints whether the note's owner is that dictionary. If either
        /// open fails, the command returns without printing.
        /// </summary>
        private void Make(CadEnvironment environment, CadDocumentCookie document)
        {
            if (!environment.OpenCadObjectService.TryOpen(document.Database.GetCurrentSpaceId(), OpenMode.ForWrite, out IDbBlockTableRecord space))
                return;
            var arrow = space.NewEntry<Arrow>().CreateEntity().Append();
            arrow.Start = new CadPoint3D(0, 0, 0);
            arrow.End = new CadPoint3D(4, 2, 0);
            arrow.Label = Label;
            arrow.SetColor(new Color(0, 0, 255, ColorMode.Own));
            var extents = arrow.GetGeomExtents();
            environment.InputManager.Print($"{document.Database.ClassDxfName(_class)} {arrow.Layer()} {extents.Max.X},{extents.Max.Y}");
            // Grows the box one unit up and right of the max corner, giving the zoom a margin.
            extents.AddPoint(new CadPoint3D(extents.Max.X + 1, extents.Max.Y + 1, 0));
            environment.DocManager.ZoomTo(document, extents, 1);
            arrow.Close();
            space.Close();
            if (!environment.OpenCadObjectService.TryOpen(document.Database.GetNamedObjectsDictionaryId(), OpenMode.ForWrite, out IDbDictionary named))
                return;
            var note = named.NewEntry<Note>("PRX_NOTE").CreateObject().Append();
            note.Text = "arrow notes";
            environment.InputManager.Print($"note in {named.NameAt(note.ObjectId)}: {note.OwnerId().Equals(named.ObjectId)}");
            note.Close();
            named.Close();
        }

        /// <summary>Saves the drawing and reads it back: the arrow comes back as an Arrow with its fields.</summary>
        private static void Reread(CadEnvironment environment, CadDocumentCookie document)
        {
            // A unique temp name keeps runs apart; the file is deleted as soon as it has been
            // read.
            var path = Path.Combine(Path.GetTempPath(), $"arrow-{Guid.NewGuid():N}.dwg");
            document.Database.SaveAs(path);
            // read is the disposable database handle, released by the using below.
            _ = environment.DocManager.TryReadDatabase(path, out var read);
            File.Delete(path);
            using (read)
            {
                _ = environment.OpenCadObjectService.TryOpen(read.Get().GetCurrentSpaceId(), OpenMode.ForRead, out IDbBlockTableRecord space);
                // Expects exactly one entity in the space, and the open as Arrow succeeds only if
                // the reader rebuilt the custom class.
                _ = environment.OpenCadObjectService.TryOpen(space.NewIterator().Single(), OpenMode.ForRead, out Arrow arrow);
                // Blue prints as 255, so the entity's colour survives the save along with the
                // arrow's own points.
                environment.InputManager.Print($"read back: {arrow.Start.X},{arrow.Start.Y} {arrow.End.X},{arrow.End.Y} {arrow.Color().Blue}");
                arrow.Close();
                space.Close();
            }
        }

        /// <summary>
        /// Called for the Note; the entity overload below gets the Arrow and prints the End just
        /// read from the file.
        /// </summary>
        public void ObjectDeserialized(CadEnvironment cadEnvironment, CadDbObjectBase cadDbObjectBase) => Seen.Add("object read");

        public void ObjectDeserialized(CadEnvironment cadEnvironment, CadDbEntityBase cadDbEntityBase) =>
            Seen.Add($"read {((Arrow)cadDbEntityBase).End.X},{((Arrow)cadDbEntityBase).End.Y}");
    }

    [Fact]
    public void CustomEntity_IsCreatedDrawnAndItsGripsMoved_ThroughItsHooks()
    {
        // ARROW and REGEN first, then GRIPS lists the grips, MOVEGRIP moves grip 1 of the last
        // entity by 1,1, SNAPS asks for a Mid snap, and the final REGEN draws the moved shaft; the
        // lines in between answer each command's prompts.
        var output = Host.Lines(Host.Run("ARROW\nREGEN\nGRIPS\n\nMOVEGRIP\nlast\n1\n1,1\nSNAPS\n\nMid\n2,1\nREGEN\n", new ArrowPlugin()));

        Assert.Equal("PRXARROW 0 4,2", output[0]);
        Assert.Equal("note in PRX_NOTE: True", output[1]);
        // REGEN heads each entity with its class name and a hex id.
        Assert.Matches("^PrxArrow [0-9A-F]+:$", output[2]);
        // The shaft keeps the entity's blue; the head below takes the red traits.
        Assert.Equal("  line 0,0,0 4,2,0 [color 0,0,255 layer 0 weight ByLayer]", output[3]);
        Assert.Equal("  polyline 4,2,0 3,3,0 [color 255,0,0 layer 0 weight ByLayer]", output[4]);
        Assert.Equal(new[] { "Grip 0: 0,0,0", "Grip 1: 4,2,0" }, output[6..8]);
        // Midpoint of Start 0,0 and the moved End 5,3.
        Assert.Equal("Snap 0: 2.5,1.5,0", output[14]);
        Assert.Equal("  line 0,0,0 5,3,0 [color 0,0,255 layer 0 weight ByLayer]", output[16]);
    }

    [Fact]
    public void CustomObjects_AreSavedAndReadBackWithTheirFields_AndTheDeserializationReactorSeesThem()
    {
        var plugin = new ArrowPlugin();
        var output = Host.Lines(Host.Run("ARROW\nREREAD\n", plugin));

        Assert.Equal("read back: 0,0 4,2 255", output[2]);
        // The arrow is reported before the note.
        Assert.Equal(new[] { "read 4,2", "object read" }, plugin.Seen);
    }

    [Fact]
    public void ExceptionInAHook_ReachesUnhandledException_AndFailsTheCommandUnlessHandled()
    {
        // Static, so it is reset in the finally for the tests that follow.
        Arrow.Throws = true;
        try
        {
            var handled = new ArrowPlugin { Handle = true };
            var output = Host.Lines(Host.Run("ARROW\nREGEN\n", handled));
            // Handled, REGEN does not fail; where the shaft line would be, the host prints this
            // note.
            Assert.Equal("  (asks a viewport draw, which the stand-in CAD does not make)", output[3]);
            Assert.Equal(new[] { "Arrow: arrow draw failed" }, handled.Seen);

            var unhandled = new ArrowPlugin();
            // Unhandled, the same failure ends REGEN with the exception's message.
            Assert.Equal("Command REGEN failed: arrow draw failed", Host.Lines(Host.Run("ARROW\nREGEN\n", unhandled))[3]);
            Assert.Equal(new[] { "Arrow: arrow draw failed" }, unhandled.Seen);

            // Handled, an entity has zero extents, each time anew.
            (Arrow.Throws, Arrow.NoExtents) = (false, true);
            Assert.Equal(new[] { "PRXARROW 0 0,0", "PRXARROW 0 0,0" }, Host.Lines(Host.Run("ARROW\nARROW\n", new ArrowPlugin { Handle = true })).Where(l => l.StartsWith("PRX")));
        }
        finally
        {
            (Arrow.Throws, Arrow.NoExtents) = (false, false);
        }
    }
}
