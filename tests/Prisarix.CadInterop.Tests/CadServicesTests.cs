/*
 * Checks the host's CAD services through one plug-in whose commands each exercise one service and
 * print what it returned: the entity-to-mesh converter, the 3D-parts manipulator, the flatten
 * service, licensing and the support-path variables. Each test feeds a script of command names to
 * a fresh ServicesPlugin and compares the printed lines. The Faceter records each of its callbacks
 * into the plug-in's FaceterCalls list, so the mesh test can check when the converter asked for
 * tolerances. A last test calls the UnavailableCadServices factories directly and expects every
 * call to throw.
 */
using System.Text;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.ParametricModeling;
using Prisarix.CadInterop.Services;
using Xunit;

namespace Prisarix.CadInterop.Tests;

public sealed class CadServicesTests
{
    /// <summary>
    /// Variable id written into the Bolt catalogue bytes; the Parts command sets and reads the
    /// variable back by this same id.
    /// </summary>
    private static readonly Guid Length = Guid.Parse("5b0c2a56-8f1e-4f43-9d3f-0a7e5b1c9e01");

    /// <summary>A part as a catalogue of the stand-in CAD keeps it.</summary>
    private static readonly byte[] Bolt = Encoding.UTF8.GetBytes(
        $$"""{"name":"Bolt","variables":[{"id":"{{Length}}","name":"L","description":"Length","expression":"40","value":40}]}""");

    /// <summary>
    /// Registers six commands that run independently, so each test picks the behaviour it checks by
    /// the command names it feeds in.
    /// </summary>
    public sealed class ServicesPlugin
    {
        /// <summary>
        /// Filled in call order by the Faceter passed to solid conversions; the MESH test expects
        /// one surface/normal pair per solid converted.
        /// </summary>
        public readonly List<string> FaceterCalls = new();

        public void Init(InitParameters parameters)
        {
            var commands = parameters.CadEnvironment.CadCommandManager;
            commands.AddCadCommand(new ModalCadCommand("T", "MESH", "", ModalCadCommandType.Modal, Mesh));
            commands.AddCadCommand(new ModalCadCommand("T", "PARTS", "", ModalCadCommandType.Modal, Parts));
            // Three junk bytes are no part: the restore returns false, leaves the out block id
            // null and the out part null, so this prints "False True True".
            commands.AddCadCommand(new ModalCadCommand("T", "BADPART", "", ModalCadCommandType.Modal, (env, _) =>
                env.InputManager.Print($"{env.Mc3DPartsManipulator.Restore3DPartFromBytes([1, 2, 3], out var block, out var result)} {block.IsNull} {result == null}")));
            commands.AddCadCommand(new ModalCadCommand("T", "FLAT", "", ModalCadCommandType.Modal, Flatten));
            // Asks for a licence with three features; the test expects False to be printed for
            // this request.
            commands.AddCadCommand(new SessionCadCommand("T", "LICENCE", "", SessionCadCommandType.Session, env =>
                env.InputManager.Print(env.ProtectionManager.InitializeLicense(new ApplicationInformation("App", "1.0", "", "1.0.0"),
                    new LicenseFeature("Product", "1"), new LicenseFeature("Bim", "1"), new LicenseFeature("Corp", "1")).ToString())));
            commands.AddCadCommand(new SessionCadCommand("T", "PATHS", "", SessionCadCommandType.Session, env =>
            {
                var variables = env.EnvironmentVariablesManager;
                variables.AddSupportFileSearchPath("lib/a");
                variables.AddSupportFileSearchPath("lib/b");
                // lib/a is added a second time; that add is refused, so the list prints as
                // lib/a|lib/b.
                variables.AddSupportFileSearchPath("lib/a");
                // Flips the flag from its current value; the printed True shows it started false
                // and the new value was kept.
                variables.SetLegacyCodeSearch(!variables.LegacyCodeSearch());
                env.InputManager.Print($"{string.Join("|", variables.GetSupportFileSearchPaths())} {variables.LegacyCodeSearch()}");
            }));
        }

        /// <summary>
        /// Builds one of each meshable kind in the current space, plus a block holding a face and a
        /// solid placed through a reference, then prints one line per conversion and closes every
        /// object it opened or appended.
        /// </summary>
        private void Mesh(CadEnvironment env, CadDocumentCookie document)
        {
            var converter = env.EntityToMeshConverter;
            var faceter = new Faceter(FaceterCalls);
            var opened = env.OpenCadObjectService.TryOpen<IDbBlockTableRecord>(document.Database.GetCurrentSpaceId(), OpenMode.ForWrite, out var space);
            // The &= keeps opened false if either open fails, and the assertion stops the command
            // before a null space or table is used.
            opened &= env.OpenCadObjectService.TryOpen<IDbBlockTable>(document.Database.GetDbBlockTableId(), OpenMode.ForWrite, out var table);
            Assert.True(opened);

            var face = Face(space);
            var polyFace = space.NewEntry<IDbPolyFaceMesh>().CreatePolyFaceMesh().Append();
            // Five vertices, numbered 1 to 5 by the face records below; the fifth, at (2,0),
            // belongs only to the second face.
            foreach (var (x, y) in new[] { (0, 0), (1, 0), (1, 1), (0, 1), (2, 0) })
                polyFace.NewVertexEntry<IDbPolyFaceMeshVertex>().CreatePolyFaceMeshVertex(new CadPoint3D(x, y, 0)).Append().Close();
            // Starts as a triangle over vertices 1,2,3; setting slot 3 to vertex 4 makes the quad
            // that prints as 4,0,1,2,3, a corner count followed by zero-based indices.
            var quad = polyFace.NewFaceEntry<IDbFaceRecord>().CreateFaceRecord(1, 2, 3).Append();
            quad.SetVertexAt(3, 4);
            quad.Close();
            // The -3 still names vertex 3: the face prints as 3,1,4,2, so 2, 5 and -3 become
            // zero-based 1, 4 and 2 with the sign dropped.
            polyFace.NewFaceEntry<IDbFaceRecord>().CreateFaceRecord(2, 5, -3).Append().Close();
            // A 2-by-3 grid; i%3 gives x and i/3 gives y, so vertices run
            // (0,0),(1,0),(2,0),(0,1),(1,1),(2,1) and mesh into the two quads 0,1,4,3 and 1,2,5,4.
            var grid = space.NewEntry<IDbPolygonMesh>().CreatePolygonMesh().Append();
            grid.MSize = 2;
            grid.NSize = 3;
            for (var i = 0; i < 6; i++)
                grid.NewEntry<IDbPolygonMeshVertex>().CreatePolygonMeshVertex(new CadPoint3D(i % 3, i / 3, 0)).Append().Close();
            // Converted with the faceter below; it is declined with a null mesh and a warning,
            // after the faceter was asked for its surface and then its normal tolerance.
            var solid = space.NewEntry<IDb3DSolid>().Create3DSolid().Append();

            // Block B gets its own face and solid; converting the reference returns only the face,
            // while the solid adds the second warning and the second pair of faceter calls.
            var block = table.NewBlockTableEntry<IDbBlockTableRecord>().CreateBlockTableRecord("B").Append();
            Face(block).Close();
            block.NewEntry<IDb3DSolid>().Create3DSolid().Append().Close();
            // Shifts the block's contents 10 along X, so the block's face prints as 10,0,0 11,0,0
            // 10,1,0.
            var placed = new CadMatrix3D(new CadPoint3D(10, 0, 0), CadVector3D.XAxis, CadVector3D.YAxis, CadVector3D.ZAxis);
            var reference = space.NewEntry<IDbBlockReference>().CreateBlockReference(block.ObjectId, placed).Append();

            var input = env.InputManager;
            input.Print(Describe(converter.TryConvert(face, out var mesh), mesh));
            input.Print(Describe(converter.TryConvert(polyFace, out mesh), mesh));
            input.Print(Describe(converter.TryConvert(grid, out mesh), mesh));
            input.Print(Describe(converter.TryConvert(solid, faceter, out mesh), mesh));
            input.Print(string.Join(" & ", converter.Convert(reference, faceter).Select(m => Describe(true, m))));
            // Every object opened or appended in this command is closed here, the block and its
            // table included.
            foreach (var item in new ICadDbObject[] { face, polyFace, grid, solid, block, reference, table, space })
                item.Close();
        }

        /// <summary>
        /// Vertex 0 is not set and prints as 0,0,0; vertices 2 and 3 coincide at (0,1,0), so the
        /// converter returns the triangle 0,0,0 1,0,0 0,1,0 with face 3,0,1,2.
        /// </summary>
        private static IDbFace Face(IDbBlockTableRecord owner)
        {
            var face = owner.NewEntry<IDbFace>().CreateFace().Append();
            face.SetVertexAt(1, new CadPoint3D(1, 0, 0));
            face.SetVertexAt(2, new CadPoint3D(0, 1, 0));
            face.SetVertexAt(3, new CadPoint3D(0, 1, 0));
            return face;
        }

        /// <summary>
        /// Prints the vertices as x,y,z joined by spaces, then the face list; a declined conversion
        /// prints only whether its mesh came back null.
        /// </summary>
        private static string Describe(bool converted, Mesh mesh) => converted
            ? $"{string.Join(" ", mesh.Vertices.Select(v => $"{v.X},{v.Y},{v.Z}"))} / {string.Join(",", mesh.Faces)}"
            : $"declined {mesh == null}";

        /// <summary>
        /// Asks for hidden edges of three ids: a closed solid in the space, layer zero and an id
        /// the database does not hold. The test expects one warning line, then False for each.
        /// </summary>
        private static void Flatten(CadEnvironment env, CadDocumentCookie document)
        {
            var spaceId = document.Database.GetCurrentSpaceId();
            Assert.True(env.OpenCadObjectService.TryOpen<IDbBlockTableRecord>(spaceId, OpenMode.ForWrite, out var space));
            var solid = space.NewEntry<IDb3DSolid>().Create3DSolid().Append();
            // Both are closed first; only their ids go to the flatten service.
            solid.Close();
            space.Close();
            var ids = new[] { solid.ObjectId, document.Database.LayerZero(), new ObjectId(999999) };
            var answers = new List<bool>();
            foreach (var id in ids)
                answers.Add(env.McFlattenService.TryCalculateHiddenEdges(CadPoint3D.Zero, CadVector3D.ZAxis, id, spaceId));
            env.InputManager.Print(string.Join(" ", answers));
        }

        /// <summary>
        /// Restores Bolt, saves the resulting part back to bytes and restores those as a copy, then
        /// sets the copy's Length expression to 55 and reads the variable back. The copy keeps the
        /// name Bolt and L at 40 but gets a new part id, and the read shows expression 55 and value
        /// 55.
        /// </summary>
        private static void Parts(CadEnvironment env, CadDocumentCookie document)
        {
            var parts = env.Mc3DPartsManipulator;
            var restored = parts.Restore3DPartFromBytes(Bolt, out var block, out _);
            var part = parts.ConvertId(parts.GetFirstMcPartIdInBlockTableRecord(block));
            var saved = parts.Save3DPartToBytes(part, out var data, out _, out _, out var savedPart);
            var copied = parts.Restore3DPartFromBytes(data, out var copy, out var copiedPart);
            var set = parts.TrySetVariableExpression(copy, Length, "55");
            var got = parts.TryGetVariable(copy, Length, out var length);
            // Enumerated only in the Print below, after the set, yet it lists L at 40 40: the
            // restored part's variable list does not follow the later set.
            var variables = copiedPart.Variables.Select(v => $"{v.VariableId == Length} {v.Name} {v.Expression} {v.Value}");
            env.InputManager.Print($"{restored} {saved} {copied} {set} {got} {copiedPart.PartName} {copiedPart.PartId != savedPart.PartId} " +
                                   $"{string.Join(";", variables)} -> {length.Expression} {length.Value}");
        }
    }

    /// <summary>
    /// Returns fixed tolerances, 0.1 for surface deviation and 0.2 for normal deviation, and logs
    /// each call with whether the environment was initialised at that moment.
    /// </summary>
    private sealed class Faceter(List<string> calls) : IFaceterSettings
    {
        public double GetFaceterDevSurface(CadEnvironment environment)
        {
            calls.Add($"surface {environment.IsInitialized}");
            return 0.1;
        }

        public double GetFaceterDevNormal(CadEnvironment environment)
        {
            calls.Add($"normal {environment.IsInitialized}");
            return 0.2;
        }
    }

    [Fact]
    public void EntityToMesh_MeshesFacesAndMeshes_CallsTheFaceterBackForSolids_AndConvertsABlocksEntities()
    {
        var plugin = new ServicesPlugin();
        // Lines starting with '[' are the host's warnings; the remaining lines are the command's
        // own prints.
        var output = Host.Lines(Host.Run("MESH\n", plugin));

        var meshes = output.Where(l => !l.StartsWith('[')).ToArray();
        Assert.Equal(new[]
        {
            "0,0,0 1,0,0 0,1,0 / 3,0,1,2",
            "0,0,0 1,0,0 1,1,0 0,1,0 2,0,0 / 4,0,1,2,3,3,1,4,2",
            "0,0,0 1,0,0 2,0,0 0,1,0 1,1,0 2,1,0 / 4,0,1,4,3,4,1,2,5,4",
            "declined True",
            "10,0,0 11,0,0 10,1,0 / 3,0,1,2",
        }, meshes);
        // One warning for the solid in the space and one for the solid inside block B.
        Assert.Equal(2, output.Count(l => l.StartsWith("[Warning] The stand-in CAD has no solid modeller", StringComparison.Ordinal)));
        // Two solids, each asking surface then normal, both times with the environment
        // initialised.
        Assert.Equal(new[] { "surface True", "normal True", "surface True", "normal True" }, plugin.FaceterCalls);
    }

    [Fact]
    public void Parts_SavedAndRestored_KeepTheirVariables_InOneCommandScopeACommand()
    {
        // PARTS runs twice and must print the same line both times, so nothing from the first run
        // changes the second.
        var output = Host.Lines(Host.Run("PARTS\nPARTS\n", new ServicesPlugin()));

        var expected = $"True True True True True Bolt True True L 40 40 -> 55 55";
        Assert.Equal(new[] { expected, expected }, output);
    }

    [Fact]
    public void Parts_BytesThatAreNoPart_AreNotRestored()
    {
        // Restore result, then whether the block id is null, then whether the part is null.
        Assert.Equal(new[] { "False True True" }, Host.Lines(Host.Run("BADPART\n", new ServicesPlugin())));
    }

    [Fact]
    public void Flatten_DeclinesWhatItHolds_ForWantOfARenderer_AndAnIdItDoesNotHold()
    {
        var output = Host.Lines(Host.Run("FLAT\n", new ServicesPlugin()));

        Assert.StartsWith("[Warning] The stand-in CAD has no hidden-line renderer", output[0]);
        Assert.Equal(new[] { "False False False" }, output[1..]);
    }

    [Fact]
    public void Licence_IsAlwaysRefused()
    {
        Assert.Equal(new[] { "False" }, Host.Lines(Host.Run("LICENCE\n", new ServicesPlugin())));
    }

    [Fact]
    public void SupportPaths_AreSplit_ADuplicateIsRefused_AndLegacyCodeSearchIsKept()
    {
        // The duplicate lib/a is refused and the flipped legacy flag reads back True.
        Assert.Equal(new[] { "lib/a|lib/b True" }, Host.Lines(Host.Run("PATHS\n", new ServicesPlugin())));
    }

    [Fact]
    public void UnavailableCadServices_ThrowTheirMessageOnUse()
    {
        // Each entry makes one call on a service from a factory; every call must throw
        // InvalidOperationException with the same message prefix.
        var uses = new Action[]
        {
            () => UnavailableCadServices.OpenCadObjectService().TryOpen<IDbLine>(new ObjectId(1), OpenMode.ForRead, out _),
            () => UnavailableCadServices.Mc3DPartsManipulator().TryGetVariable(new ObjectId(1), Guid.Empty, out _),
            () => UnavailableCadServices.CadDatabaseProvider().TryProvide(new ObjectId(1), out _),
            () => UnavailableCadServices.DocManager().ActiveDocument(),
            () => UnavailableCadServices.McFlattenService().TryCalculateHiddenEdges(CadPoint3D.Zero, CadVector3D.ZAxis, new ObjectId(1), new ObjectId(2)),
        };

        foreach (var use in uses)
            Assert.StartsWith("A real CAD service implementation was not provided", Assert.Throws<InvalidOperationException>(use).Message);
    }
}
