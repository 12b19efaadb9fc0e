/*
 * Tests a plug-in's editor interface inside the in-process CAD host: a context menu for a custom
 * entity class, palette sets with a size reactor, and a custom snap mode with its own glyph. The
 * nested Pin entity gives the class the menu and the snap are registered for, and UiPlugin
 * registers both in Init and wires each feature to a host command. Every test types commands and
 * answers as input lines and checks the printed output. Some commands depend on others that ran
 * earlier in the same session: SNAP and ADDMENU need pins drawn with PIN, and DELETEPALETTE needs
 * the ids that PALETTE stored.
 */
using System.Globalization;
using Prisarix.CadInterop.CadPalettes;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.CustomGrip;
using Prisarix.CadInterop.CustomOsnapMode;
using Prisarix.CadInterop.EditorContextMenu;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Xunit;

namespace Prisarix.CadInterop.Tests;

public sealed class EditorUiTests
{
    /// <summary>The plug-in's custom entity: a pin at a point.</summary>
    public sealed class Pin(CadDbEntityBase.ICadContext context) : CadDbEntityBase(context)
    {
        /// <summary>
        /// Where the pin sits. AddPin sets it after the entity is appended, and GetOsnapPoints
        /// reads it when computing snap points.
        /// </summary>
        public CadPoint3D At;

        /// <summary>
        /// The extents collapse to the single point At, for example (5,0,0)-(5,0,0) for a pin
        /// placed at 5,0.
        /// </summary>
        protected override DbExtents SubGetGeomExtents(GraphicController graphicController) => new(At, At);
        protected override CadPoint3D[] SubGetGripPoints(GraphicController graphicController) => [At];

        /// <summary>
        /// Reports drawing as done without drawing anything. The overrides below it are empty or
        /// return constant or empty results, so a pin has no custom grips, sub-entities or snap
        /// points of its own.
        /// </summary>
        protected override bool SubWorldDraw(IGiWorldDraw giWorldDraw, GraphicController graphicController) => true;
        protected override void DwgOutFields(IDbFiler filer) { }
        protected override void DwgInFields(IDbFiler filer) { }
        protected override void DxfOutFields(IDbFiler filer) { }
        protected override void DxfInFields(IDbFiler filer) { }
        protected override bool DoNeedInvalidateGraphicParts() => false;
        protected override void InvalidateGraphicParts(GraphicController graphicController) { }
        protected override DrawableAttributes SubSetAttributes() => DrawableAttributes.DrawableNone;
        protected override void SubSetSelectionMarkersToWorld(IGsMarkerController gsMarkerController) { }
        protected override void SubViewportDraw(IGiViewportDraw giViewportDraw, ViewProps viewProps, GraphicController graphicController) { }
        protected override void SubSetSelectionMarkersToViewport(IGsMarkerController gsMarkerController) { }
        protected override void SubErase(bool erasing) { }
        protected override bool PreErase(bool erasing) => true;
        public override void CopyFrom(ICadDbObject obj) { }
        protected override void SubTransformBy(CadMatrix3D viewXform) { }
        protected override ICustomGripData[] SubGetCustomGripPoints(GraphicController graphicController, double viewUnitSize, int gripSize, CadVector3D viewDirection, int bitFlags) => [];
        protected override void SubMoveGripPointsAt(GraphicController graphicController, ICustomGripData[] gripAppData, CadVector3D offset, int bitFlags) { }
        protected override void SubMoveGripPointsAt(int[] indices, CadVector3D offset) { }
        protected override CadPoint3D[] SubGetOsnapPoints(GraphicController graphicController, OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform) => [];
        protected override bool SubGetDynamicUCSPE(out GetDynamicUCSPEResult dynamicUCSPEResult, CadPlane viewPlane) { dynamicUCSPEResult = default; return false; }
        protected override FullSubentityPath[] SubGetSubentityPathsAtGsMarker(SubentityType type, GsMarker gsMark, CadPoint3D pickPoint, CadMatrix3D xform) => [];
        protected override GsMarker[] SubGetGsMarkersAtSubentityPath(FullSubentityPath fullSubentityPath) => [];
        protected override void SubTransformSubentityPathsBy(FullSubentityPath[] fullSubentityPaths, CadMatrix3D xform) { }
        protected override DbExtents SubGetSubentityPathGeomExtents(FullSubentityPath fullSubentityPath) => null;
        protected override void DragStatus(GraphicController graphicController, EntityDragStatus entityDragStatus) { }
        protected override void OnSetLayer(string layerName, bool doSubEntities, bool allowHiddenLayer) { }
    }

    /// <summary>A plug-in with a context menu for its pins, a palette with a size reactor, and a custom snap to a pin and a point beside it.</summary>
    public sealed class UiPlugin : IEditorUIContextMenu, ICadPaletteFocusAdviser, ICadPaletteReactor, ICustomOsnapMode, ICustomOsnapInfo, IGlyph
    {
        // The class of pins, which the plug-in's menu and snap are for.
        private CadObjectDescriptor _pins;
        /// <summary>
        /// Set by ADDMENU and read by REMOVEMENU, so REMOVEMENU removes exactly the menu that
        /// ADDMENU added.
        /// </summary>
        private MenuDescriptor _menu;
        /// <summary>
        /// Written by PALETTE and read by DELETEPALETTE, which therefore expects PALETTE to have
        /// run earlier in the same session.
        /// </summary>
        private PaletteSetId _set;
        private PaletteId _palette;

        /// <summary>
        /// Each size the reactor hears, stored as "WxH", for example "320x480". The reactor is
        /// added to the Layers palette only.
        /// </summary>
        public readonly List<string> Sizes = new();

        /// <summary>
        /// Raised once, with true, inside PALETTE. The palette test then expects Blocks2 to keep
        /// focus.
        /// </summary>
        public event EventHandler<bool> KeepFocusAdvised;

        /// <summary>
        /// The snap mode's name. Snap activates the mode by this same string.
        /// </summary>
        public string Name => "PIN";

        public string Tooltip => "Pin";

        /// <summary>
        /// The plug-in serves as its own snap info and glyph.
        /// </summary>
        public ICustomOsnapInfo CustomOsnapInfo => this;

        public IGlyph Glyph => this;

        /// <summary>
        /// Registers Pin first, because the menu, the snap and AddPin all use the descriptor that
        /// this registration returns. It then adds six commands to group "T". The modal ones take a
        /// document, and the session ones take only the environment.
        /// </summary>
        public void Init(InitParameters parameters)
        {
            _pins = parameters.CadEnvironment.CadDbObjectInheritorRegister.AddCadDbEntityInheritor(typeof(Pin));
            var commands = parameters.CadEnvironment.CadCommandManager;
            commands.AddCadCommand(new ModalCadCommand("T", "PIN", "", ModalCadCommandType.Modal, AddPin));
            commands.AddCadCommand(new SessionCadCommand("T", "ADDMENU", "", SessionCadCommandType.Session,
                env => _menu = env.EditorUIContextMenuManager.AddMenu(_pins, this)));
            commands.AddCadCommand(new SessionCadCommand("T", "REMOVEMENU", "", SessionCadCommandType.Session,
                env => env.EditorUIContextMenuManager.RemoveMenu(_menu)));
            commands.AddCadCommand(new SessionCadCommand("T", "PALETTE", "", SessionCadCommandType.Session, Palette));
            commands.AddCadCommand(new SessionCadCommand("T", "DELETEPALETTE", "", SessionCadCommandType.Session, DeletePalette));
            commands.AddCadCommand(new ModalCadCommand("T", "SNAP", "", ModalCadCommandType.Modal, Snap));
        }

        /// <summary>
        /// If the point prompt is cancelled, or the current space cannot be opened for write, the
        /// method returns without drawing. Otherwise the pin is appended, given its point and
        /// closed, and then the space is closed.
        /// </summary>
        private static void AddPin(CadEnvironment env, CadDocumentCookie document)
        {
            if (!env.InputManager.TryGetPoint(document, "At:", out var at, out _) ||
                !env.OpenCadObjectService.TryOpen(document.Database.GetCurrentSpaceId(), OpenMode.ForWrite, out IDbBlockTableRecord space))
                return;
            var pin = space.NewEntry<Pin>().CreateEntity().Append();
            pin.At = at;
            pin.Close();
            space.Close();
        }

        /// <summary>
        /// Item 1 shows how many objects were picked, for example "Measure 1" for one pin. A
        /// separator follows, then a "More" submenu holding item 2. Ids 1 and 2 are the only ones,
        /// so a pick of 3 fails in the host.
        /// </summary>
        public IContextMenu GetContextMenu(CadEnvironment cadEnvironment, ObjectId[] objIds)
        {
            var menu = cadEnvironment.ContextMenuFactory.Create();
            menu.AppendMenuItem(1, $"Measure {objIds.Length}");
            menu.AppendSeparator();
            menu.AppendPopupMenuItem("More").AppendMenuItem(2, "Erase");
            return menu;
        }

        /// <summary>
        /// Ignores the sub-entity paths and returns the same menu as for whole objects.
        /// </summary>
        public IContextMenu GetContextMenu(CadEnvironment cadEnvironment, ObjectId[] objIds, FullSubentityPath[][] fullSubentPaths) =>
            GetContextMenu(cadEnvironment, objIds);

        /// <summary>
        /// Receives the picked item's id, for example 2 for Erase, and only prints it. Nothing is
        /// erased.
        /// </summary>
        public void OnCommand(CadEnvironment cadEnvironment, uint cmdIndex) => cadEnvironment.InputManager.Print($"item {cmdIndex}");

        private void Palette(CadEnvironment env)
        {
            var palettes = env.CadPaletteManager;
            // Tools is 300 by 500, and its palettes take that size, as the expected "Layers
            // 300x500" shows.
            _set = palettes.CreatePaletteSet(Guid.NewGuid(), "Tools", new CadPaletteSetParameters { Width = 300, Height = 500 });
            var other = palettes.CreatePaletteSet(Guid.NewGuid(), "Other", new CadPaletteSetParameters());
            _palette = palettes.CreatePalette(_set, "Layers", this);
            var second = palettes.CreatePalette(_set, "Blocks", this);
            palettes.Show(_set);
            // Other is shown and then hidden, so it ends up hidden with default docking and a zero
            // bar.
            palettes.Show(other);
            palettes.Hide(other);
            palettes.SetDockingMode(_set, DockingMode.Left | DockingMode.Right);
            // PALETTES lists this orientation and rectangle as "bar Right 1,2,301,502".
            palettes.RestoreControlBar(_set, PaletteSetPreferredOrientation.Right, new CadPaletteRect(1, 2, 301, 502));
            palettes.BringToTop(_set);
            palettes.SetName(second, "Blocks2");
            palettes.SetActivePalette(_set, second);
            // Keep-focus is first advised as true through the event, then the next line turns it
            // off for Layers alone. Blocks2 is left keeping focus.
            KeepFocusAdvised?.Invoke(this, true);
            palettes.SetKeepFocus(_palette, false);
            palettes.AddReactor(_palette, this);
            // Prints "2 Layers True 300 True": two palettes in Tools, the name of Layers, Blocks2
            // keeping focus, the width of Layers, and two distinct window handles.
            env.InputManager.Print($"{palettes.GetPalettes(_set).Count} {palettes.GetName(_palette)} {palettes.GetKeepFocus(second)} " +
                                   $"{palettes.GetSize(_palette).Width} {palettes.GetWindowHandle(_palette) != palettes.GetWindowHandle(second)}");
        }

        public void OnSizeChanged(CadPaletteDimensions dimensions) => Sizes.Add($"{dimensions.Width}x{dimensions.Height}");

        /// <summary>
        /// Deletes Layers from Tools, then asks for its name through the now stale id. The manager
        /// throws KeyNotFoundException, which is caught and printed as "unknown palette".
        /// </summary>
        private void DeletePalette(CadEnvironment env)
        {
            env.CadPaletteManager.DeletePalette(_set, _palette);
            try
            {
                env.CadPaletteManager.GetName(_palette);
            }
            catch (KeyNotFoundException)
            {
                env.InputManager.Print("unknown palette");
            }
        }

        /// <summary>
        /// Adds the mode for the pin class, activates it by name, reads one point through it,
        /// prints that point with its history and picked count, and removes the mode again. The
        /// snap is therefore active only while SNAP runs.
        /// </summary>
        private void Snap(CadEnvironment env, CadDocumentCookie document)
        {
            env.CustomOsnapManager.AddCustomOsnapMode(_pins, this);
            env.CustomOsnapActivator.ActivateOsnapMode("PIN");
            env.InputManager.TryGetPoint(document, "Point:", out var point, out var monitor);
            // The invariant culture keeps the decimal point fixed, so the comma in "5,0 Osnapped
            // 1" only separates X from Y.
            env.InputManager.Print(string.Create(CultureInfo.InvariantCulture,
                $"{point.X},{point.Y} {monitor.PointHistory} {monitor.PickedEntities.Count}"));
            env.CustomOsnapManager.RemoveCustomOsnapMode(this);
        }

        /// <summary>
        /// The cast relies on the mode being added only for the pin class. The method returns At
        /// and the point one unit further along X. For a read point 4.5,0.3 and a pin at 5,0, those
        /// two points lie about 0.58 and 1.53 away, so the host snaps to 5,0.
        /// </summary>
        public CadPoint3D[] GetOsnapPoints(CadEnvironment cadEnvironment, CadDbEntityBase pickedObject, GsMarker gsSelectionMark,
            CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform)
        {
            var at = ((Pin)pickedObject).At;
            return [at, new CadPoint3D(at.X + 1, at.Y, at.Z)];
        }

        public void SetLocation(CadEnvironment cadEnvironment, CadPoint3D point) =>
            cadEnvironment.InputManager.Print(string.Create(CultureInfo.InvariantCulture, $"glyph at {point.X},{point.Y}"));

        public void SubViewportDraw(CadEnvironment cadEnvironment, IGiViewportDraw viewportDraw) =>
            cadEnvironment.InputManager.Print($"glyph drawn {viewportDraw.ViewportGeometry() != null}");
    }

    /// <summary>
    /// A pin at 5,0 is picked near it at 5.5,0.5. The menu lists Erase indented under "More &gt;",
    /// and picking 2 prints "item 2". After REMOVEMENU, the same pin gets no menu.
    /// </summary>
    [Fact]
    public void ContextMenu_IsListedForPickedEntitiesOfItsClass_AndThePickedItemReachesThePlugin()
    {
        var output = Host.Lines(Host.Run(
            "PIN\n5,0\nADDMENU\nCONTEXTMENU\n5.5,0.5\n\nCONTEXTMENUPICK\n2\nREMOVEMENU\nCONTEXTMENU\n5,0\n\n", new UiPlugin()));

        Assert.Equal(new[] { "Select objects:", "1 Measure 1", "---", "More >", "  2 Erase", "Menu item:", "item 2" }, output[2..9]);
        Assert.Equal("No context menu for the selection.", output[^1]);
    }

    [Fact]
    public void ContextMenu_PickOfAnItemTheMenuDoesNotHold_Fails()
    {
        // The menu holds items 1 and 2 only, so the pick of 3 makes the command fail. The failure
        // is the second-to-last line.
        var output = Host.Lines(Host.Run("PIN\n5,0\nADDMENU\nCONTEXTMENU\n5,0\n\nCONTEXTMENUPICK\n3\n", new UiPlugin()));

        Assert.StartsWith("Command CONTEXTMENUPICK failed: The menu shown has no such item", output[^2]);
    }

    [Fact]
    public void Palettes_KeepWhatThePluginSets_AndSizeReactorsHearTheHostResize()
    {
        var plugin = new UiPlugin();
        // PALETTESIZE resizes Layers to 320 by 480. Only that resize reaches Sizes, because the
        // reactor was added just to Layers.
        var output = Host.Lines(Host.Run("PALETTE\nPALETTES\nPALETTESIZE\nLayers\n320,480\n", plugin));

        Assert.Equal(new[]
        {
            "2 Layers True 300 True",
            "Palette set Other: hidden, docking 0, bar 0 0,0,0,0",
            "Palette set Tools: shown, docking Left, Right, bar Right 1,2,301,502",
            "  Layers 300x500",
            "  Blocks2 300x500 keep-focus active",
            "Palette:",
            "Width,height:",
        }, output);
        Assert.Equal(new[] { "320x480" }, plugin.Sizes);
    }

    [Fact]
    public void Palettes_AnIdOfADeletedPalette_IsUnknown()
    {
        // The output starts after PALETTE's own line. Tools now lists only Blocks2.
        var output = Host.Lines(Host.Run("PALETTE\nDELETEPALETTE\nPALETTES\n", new UiPlugin()));

        Assert.Equal(new[] { "unknown palette", "Palette set Other: hidden, docking 0, bar 0 0,0,0,0",
            "Palette set Tools: shown, docking Left, Right, bar Right 1,2,301,502", "  Blocks2 300x500 keep-focus active" }, output[1..]);
    }

    [Fact]
    public void CustomOsnap_SnapsAReadPointToTheNearestPointTheModeGives_AndDrawsItsGlyph()
    {
        // The pin sits at 5,0 and the point is read at 4.5,0.3. The glyph is placed and drawn at
        // the snapped point before the host reports the snap.
        var output = Host.Lines(Host.Run("PIN\n5,0\nSNAP\n4.5,0.3\n", new UiPlugin()));

        Assert.Equal(new[] { "Point:", "glyph at 5,0", "glyph drawn True", "Snapped to 5,0,0", "5,0 Osnapped 1" }, output[1..]);
    }
}
