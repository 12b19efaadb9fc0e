/*
 * Tests the host's documents and databases through DrawingPlugin, whose commands create, write,
 * read, open, switch, lock and close documents, fetch databases by id or by object, open objects
 * by type, build entities, table records and dictionary entries, and measure MText. Each command
 * prints one joined result line that its test compares in full. Each test gets a temp folder for
 * written drawings that is deleted afterwards, and the invariant culture makes numbers print with
 * a dot. Two commands leave an object open, and their tests expect the host to fail them.
 */
using System.Globalization;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.MText;
using Xunit;

namespace Prisarix.CadInterop.Tests;

public sealed class DocumentsAndObjectsTests : IDisposable
{
    /// <summary>
    /// One name per test class load; the constructor creates the folder and Dispose deletes it with
    /// its files.
    /// </summary>
    private static readonly string Folder = Path.Combine(Path.GetTempPath(), "cadhost-" + Guid.NewGuid().ToString("N"));

    public DocumentsAndObjectsTests()
    {
        Directory.CreateDirectory(Folder);
        // Numbers print through the current culture, so fixing it keeps values like 2.5 and 5.333
        // from printing with a comma.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    }

    public void Dispose()
    {
        // DOCS marks plan.dwg read-only, so attributes are reset before Directory.Delete removes
        // the files.
        foreach (var file in Directory.GetFiles(Folder))
            File.SetAttributes(file, FileAttributes.Normal);
        Directory.Delete(Folder, true);
    }

    public sealed class DrawingPlugin
    {
        /// <summary>
        /// Static so that CHECK, a separate command, can test the id that DOCS released.
        /// </summary>
        private static CadDatabaseId _released;

        public void Init(InitParameters parameters)
        {
            var commands = parameters.CadEnvironment.CadCommandManager;
            foreach (var (name, action) in new (string, CadEnvironmentAction<CadDocumentCookie>)[]
                     {
                         ("DOCS", Documents), ("CHECK", Check), ("DB", Databases), ("OPEN", Open), ("LEFTOPEN", LeftOpen),
                         ("CREATE", Create), ("NOTCLOSED", NotClosed), ("MTEXT", MText),
                     })
                commands.AddCadCommand(new ModalCadCommand("T", name, "", ModalCadCommandType.Modal, action));
        }

        /// <summary>
        /// Walks the DocManager through a database's and a document's life and joins every
        /// observation into one line: a database made, written with a line and released; the file
        /// read back; opened as a document, locked, switched away from and closed; new documents by
        /// path; a read-only open refused a lock; and a callback in the application context.
        /// </summary>
        private static void Documents(CadEnvironment env, CadDocumentCookie document)
        {
            var docs = env.DocManager;
            var path = Path.Combine(Folder, "plan.dwg");
            // A bare database, not a document: the count that follows is still 1.
            var id = docs.CreateEmptyDatabase();
            _ = env.CadDatabaseProvider.TryProvide(id, out var created);
            created.SetLtScale(2.5);
            AddLine(env, created, new CadPoint3D(1, 2, 3));
            // Writes plan.dwg and releases the database; CHECK then finds its id unknown.
            docs.WriteAndReleaseDatabase(created, path);
            _released = id;
            var results = new List<object> { docs.DocumentCount(), docs.ActiveDocument().FileName };
            // The file read back as a disposable database keeps LtScale 2.5 and the line starting
            // at (1, 2, 3).
            if (docs.TryReadDatabase(path, out var temporary))
            {
                using (temporary)
                    results.Add($"{temporary.Get().GetLtScale()} {P(ModelSpaceLine(env, temporary.Get()).StartPoint)}");
            }

            // Opening makes the new document active: next come 2 documents, title Plan, lock mode
            // Write and not read-only.
            _ = docs.TryAppContextOpenDocument(path, out var opened);
            opened.DocTitle = "Plan";
            opened.Lock();
            results.AddRange([docs.DocumentCount(), docs.ActiveDocument().DocTitle, opened.MyLockMode, opened.IsReadOnly]);
            opened.Unlock();
            // Inside the switcher the command's own Drawing1.dwg is active; once it is disposed,
            // Plan is active again.
            using (env.CurrentDocumentSwitcher.WorkWith(document))
                results.Add(docs.ActiveDocument().FileName);
            results.Add(docs.ActiveDocument().DocTitle);
            env.DocumentCloser.CloseDocument(opened);
            // After the close: Closed True, count back to 1, Drawing1.dwg active, and
            // OpenOrCreateDatabase on a new path returns a database.
            results.AddRange([((CadHost.HostDocument)opened.Document).Closed, docs.DocumentCount(), docs.ActiveDocument().FileName, docs.OpenOrCreateDatabase(Path.Combine(Folder, "new.dwg")) != null]);
            // Prints "True 2": the new document raises the count to 2.
            results.Add(docs.TryNewDocument(Path.Combine(Folder, "other.dwg"), "", DatabaseVisualStyle.Gouraud) + $" {docs.DocumentCount()}");
            // Read-only on disk, so the document opens read-only and Lock throws; the message is
            // printed with the folder path removed.
            File.SetAttributes(path, FileAttributes.ReadOnly);
            _ = docs.TryAppContextOpenDocument(path, out var readOnly);
            try
            {
                readOnly.Lock();
            }
            catch (InvalidOperationException e)
            {
                results.Add($"{readOnly.IsReadOnly} {e.Message.Replace(Folder, "")}");
            }

            env.DocumentCloser.CloseDocument(readOnly);
            // The callback runs before the call returns, so its line comes first;
            // IsApplicationContext then reads False.
            docs.ExecuteInApplicationContext(_ => results.Add("in application context"));
            results.Add(docs.IsApplicationContext());
            env.InputManager.Print(string.Join("|", results));
        }

        /// <summary>
        /// True when the released id can no longer be provided.
        /// </summary>
        private static void Check(CadEnvironment env, CadDocumentCookie document) =>
            env.InputManager.Print($"released {!env.CadDatabaseProvider.TryProvide(_released, out _)}");

        /// <summary>
        /// Sets LtScale 3 and adds a line, then fetches the database by its id and by the line's
        /// id; both give this database. The five table and dictionary ids are distinct and
        /// non-null, printing 5.
        /// </summary>
        private static void Databases(CadEnvironment env, CadDocumentCookie document)
        {
            var db = document.Database;
            db.SetLtScale(3);
            var line = AddLine(env, db, CadPoint3D.Zero);
            _ = env.CadDatabaseProvider.TryProvide(db.Id, out var byId);
            _ = env.CadDatabaseProvider.TryProvide(line, out var byObject);
            var ids = new[] { db.GetDbBlockTableId(), db.GetLayerTableId(), db.GetTextStyleTableId(), db.LayerZero(), db.GetNamedObjectsDictionaryId() };
            string undo;
            // Inside the scope, recording is already off and the call prints False; after it,
            // disabling and then enabling print True True.
            using (db.DisableUndoRecording())
                undo = $"{db.Database.TryDisableUndoRecording(true)}";
            undo += $" {db.Database.TryDisableUndoRecording(true)} {db.Database.TryDisableUndoRecording(false)}";
            env.InputManager.Print($"{byId.GetLtScale()} {byObject.Id == db.Id} {ids.Distinct().Count(i => !i.IsNull)} {undo}");
        }

        /// <summary>
        /// Prints False True False True: the line will not open as a circle, opens as a line for
        /// write, once erased will not open by default, and opens when erased objects are asked
        /// for, reporting IsErased.
        /// </summary>
        private static void Open(CadEnvironment env, CadDocumentCookie document)
        {
            var line = AddLine(env, document.Database, CadPoint3D.Zero);
            var service = env.OpenCadObjectService;
            var results = new List<bool> { service.TryOpen(line, OpenMode.ForRead, out IDbCircle _) };
            results.Add(service.TryOpen(line, OpenMode.ForWrite, out IDbLine opened));
            // Erase needs the write open made just above.
            opened.Erase();
            opened.Close();
            results.Add(service.TryOpen(line, OpenMode.ForRead, out IDbLine _));
            results.Add(service.TryOpen(line, OpenMode.ForRead, true, out IDbLine erased) && erased.IsErased());
            erased.Close();
            env.InputManager.Print(string.Join(" ", results));
        }

        /// <summary>
        /// Leaves the block table open; its test expects the command to fail with "Some object
        /// isn't close".
        /// </summary>
        private static void LeftOpen(CadEnvironment env, CadDocumentCookie document) =>
            env.OpenCadObjectService.TryOpen(document.Database.GetDbBlockTableId(), OpenMode.ForRead, out IDbBlockTable _);

        /// <summary>
        /// Builds a Door block holding a circle, then an arc, a text, a reference to Door, a closed
        /// polyline, a 3D polyline and a poly-face mesh in the current space, and prints their
        /// properties. It then adds a locked Walls layer, a Mono text style and a Notes dictionary
        /// and prints what each table holds.
        /// </summary>
        private static void Create(CadEnvironment env, CadDocumentCookie document)
        {
            var db = document.Database;
            var open = env.OpenCadObjectService;
            _ = open.TryOpen(db.GetDbBlockTableId(), OpenMode.ForWrite, out IDbBlockTable blocks);
            var door = blocks.NewBlockTableEntry<IDbBlockTableRecord>().CreateBlockTableRecord("Door").Append();
            door.NewEntry<IDbCircle>().CreateCircle(CadPoint3D.Zero, CadVector3D.ZAxis, 0.5).Append().Close();
            // The space id comes from the block table, so the table is closed only after the space
            // is open.
            _ = open.TryOpen(blocks.SpaceRecordId(), OpenMode.ForWrite, out IDbBlockTableRecord space);
            blocks.Close();
            space.NewEntry<IDbArc>().CreateArc(CadPoint3D.Zero, 2, 0, Math.PI).Append().Close();
            space.NewEntry<IDbText>().CreateText(CadPoint3D.Zero, "Hall", db.GetCurrentTextStyleId(), 2.5, 0, CadVector3D.ZAxis).Append().Close();
            // Inserts Door at (5, 5, 0), which the reference's Position prints back.
            var insert = new CadMatrix3D(new CadPoint3D(5, 5, 0), CadVector3D.XAxis, CadVector3D.YAxis, CadVector3D.ZAxis);
            var reference = space.NewEntry<IDbBlockReference>().CreateBlockReference(door.ObjectId, insert).Append();
            var polyline = space.NewEntry<IDbPolyline>().CreatePolyline().Append();
            polyline.AddVertexAt(0, new CadPoint2D(0, 0));
            // Bulge 1 on the second vertex; GetBulgeAt(1) reads it back as 1.
            polyline.AddVertexAt(1, new CadPoint2D(4, 0), 1);
            polyline.SetClosed(true);
            // Made with an empty point list and then given two vertices, so VertexIterator counts
            // 2.
            var path = space.NewEntry<IDb3DPolyline>().Create3DPolyline(Poly3DType.CubicSpline, [], false).Append();
            path.NewEntry<IDb3DPolylineVertex>().Create3DPolylineVertex(new CadPoint3D(0, 0, 1)).Append().Close();
            path.NewEntry<IDb3DPolylineVertex>().Create3DPolylineVertex(new CadPoint3D(0, 1, 1)).Append().Close();
            var mesh = space.NewEntry<IDbPolyFaceMesh>().CreatePolyFaceMesh().Append();
            foreach (var corner in new[] { new CadPoint3D(0, 0, 0), new CadPoint3D(1, 0, 0), new CadPoint3D(0, 1, 0) })
                mesh.NewVertexEntry<IDbPolyFaceMeshVertex>().CreatePolyFaceMeshVertex(corner).Append().Close();
            // Vertex numbers start at 1 here; GetVertexAt(2) returns 3, the third of them.
            var face = mesh.NewFaceEntry<IDbFaceRecord>().CreateFaceRecord(1, 2, 3).Append();
            // The space count of 6 is the arc, text, reference, polyline, 3D polyline and mesh;
            // the circle belongs to Door.
            var results = new List<object>
            {
                P(reference.Position), reference.BlockTableRecord.Equals(door.ObjectId), polyline.NumVerts, polyline.GetBulgeAt(1), polyline.IsClosed(),
                path.VertexIterator().Count(), path.PolyType, mesh.NumVertices, mesh.NumFaces, face.GetVertexAt(2), space.NewIterator().Count(),
            };
            // Each of these must be closed, or the command fails as NOTCLOSED shows.
            foreach (var item in new ICadDbObject[] { door, reference, polyline, path, mesh, face, space })
                item.Close();

            _ = open.TryOpen(db.GetLayerTableId(), OpenMode.ForWrite, out IDbLayerTable layers);
            var walls = layers.NewSymbolTableEntry<IDbLayerTableRecord>().CreateLayerTableRecord("Walls").Append();
            walls.IsLocked = true;
            results.Add(walls.IsLocked);
            walls.Close();
            _ = open.TryOpen(db.GetTextStyleTableId(), OpenMode.ForWrite, out IDbTextStyleTable styles);
            styles.NewSymbolTableEntry<IDbTextStyleTableRecord>().CreateTextStyleTableRecord("Mono").Append().Close();
            _ = open.TryOpen(db.GetNamedObjectsDictionaryId(), OpenMode.ForWrite, out IDbDictionary named);
            named.NewEntry<IDbDictionary>("Notes").CreateDictionary().Append().Close();
            // NumEntries is 1, so Notes is the dictionary's only entry.
            results.AddRange([layers.Has("Walls"), styles.Has("Mono"), named.Has("Notes"), named.NumEntries()]);
            foreach (var item in new ICadDbObject[] { layers, styles, named })
                item.Close();
            env.InputManager.Print(string.Join("|", results));
        }

        /// <summary>
        /// Appends a line and never closes it; the space is closed, yet the test expects "Object
        /// isn't close".
        /// </summary>
        private static void NotClosed(CadEnvironment env, CadDocumentCookie document)
        {
            _ = env.OpenCadObjectService.TryOpen(document.Database.GetCurrentSpaceId(), OpenMode.ForWrite, out IDbBlockTableRecord space);
            space.NewEntry<IDbLine>().CreateLine(CadPoint3D.Zero, new CadPoint3D(1, 1, 0)).Append();
            space.Close();
        }

        /// <summary>
        /// Builds MText whose \P splits it into the paragraphs Door and Window frame, at height 2
        /// placed at (10, 20, 0); it prints width 16.8, height 5.333 and a first bounding point of
        /// (10, 25.333, 0), which is 20 plus that height.
        /// </summary>
        private static void MText(CadEnvironment env, CadDocumentCookie document)
        {
            var data = new MTextData("Door\\PWindow frame", document.Database.GetCurrentTextStyleId()) { TextHeight = 2, Location = new CadPoint3D(10, 20, 0) };
            _ = env.OpenCadObjectService.TryOpen(document.Database.GetCurrentSpaceId(), OpenMode.ForWrite, out IDbBlockTableRecord space);
            var text = space.NewEntry<IDbMText>().TryCreateMText(data).Append();
            // Layer zero's id given as the text style makes TryCreateMText return null, so nothing
            // is appended or closed for it.
            var refused = space.NewEntry<IDbMText>().TryCreateMText(new MTextData("x", document.Database.LayerZero())) == null;
            var results = new List<object> { Math.Round(text.ActualWidth, 3), Math.Round(text.ActualHeight, 3), P(text.BoundingPoints[0]), refused };
            text.Close();
            space.Close();
            env.InputManager.Print(string.Join("|", results));
        }

        /// <summary>
        /// Rounds to three places so that results like 5.333 compare as text.
        /// </summary>
        private static string P(CadPoint3D p) => $"({Math.Round(p.X, 3)}, {Math.Round(p.Y, 3)}, {Math.Round(p.Z, 3)})";

        /// <summary>
        /// Adds a line from start to (4,5,6), closes it and the space, and returns the line's id,
        /// which is still read after Close.
        /// </summary>
        private static ObjectId AddLine(CadEnvironment env, CadDatabaseCookie db, CadPoint3D start)
        {
            _ = env.OpenCadObjectService.TryOpen(db.GetCurrentSpaceId(), OpenMode.ForWrite, out IDbBlockTableRecord space);
            var line = space.NewEntry<IDbLine>().CreateLine(start, new CadPoint3D(4, 5, 6)).Append();
            line.Close();
            space.Close();
            return line.ObjectId;
        }

        /// <summary>
        /// Expects exactly one entity in the current space; it returns the line after closing it,
        /// and the caller reads StartPoint from that closed object.
        /// </summary>
        private static IDbLine ModelSpaceLine(CadEnvironment env, CadDatabaseCookie db)
        {
            _ = env.OpenCadObjectService.TryOpen(db.GetCurrentSpaceId(), OpenMode.ForRead, out IDbBlockTableRecord space);
            _ = env.OpenCadObjectService.TryOpen(space.NewIterator().Single(), OpenMode.ForRead, out IDbLine line);
            line.Close();
            space.Close();
            return line;
        }
    }

    [Fact]
    public void Documents_CreateWriteReadOpenSwitchAndClose_ThroughTheDocManager()
    {
        // CHECK runs after DOCS so it can test the id that DOCS released.
        var output = Host.Lines(Host.Run("DOCS\nCHECK\n", new DrawingPlugin()));

        Assert.Equal("1|Drawing1.dwg|2.5 (1, 2, 3)|2|Plan|Write|False|Drawing1.dwg|Plan|True|1|Drawing1.dwg|True|True 2|True /plan.dwg is read-only|in application context|False", output[0]);
        Assert.Equal("released True", output[1]);
    }

    [Fact]
    public void Databases_AreProvidedByIdAndByObject_WithTablesLtScaleAndUndoRecording()
    {
        Assert.Equal("3 True 5 False True True", Host.Lines(Host.Run("DB\n", new DrawingPlugin()))[0]);
    }

    [Fact]
    public void OpenService_OpensTheRightTypeOnly_AndErasedObjectsOnlyWhenAsked()
    {
        var output = Host.Lines(Host.Run("OPEN\nLEFTOPEN\n", new DrawingPlugin()));

        Assert.Equal("False True False True", output[0]);
        // The failure message is the last line printed.
        Assert.Equal("Command LEFTOPEN failed: Some object isn't close", output[^1]);
    }

    [Fact]
    public void Factory_CreatesEntitiesRecordsAndEntries_AndTheEntriesCheckEveryObjectWasClosed()
    {
        var output = Host.Lines(Host.Run("CREATE\nNOTCLOSED\n", new DrawingPlugin()));

        Assert.Equal("(5, 5, 0)|True|2|1|True|2|CubicSpline|3|1|3|6|True|True|True|True|1", output[0]);
        // NOTCLOSED's failure is the last line, after CREATE's result.
        Assert.StartsWith("Command NOTCLOSED failed: Object isn't close", output[^1]);
    }

    [Fact]
    public void MText_IsMeasuredFromItsTextAndHeight_InTheDrawingAndInCustomGraphics()
    {
        // Both plug-ins are loaded: MTEXT measures the text in the drawing, and the arrow labelled
        // with the same text draws it as custom graphics.
        var output = Host.Lines(Host.Run("MTEXT\nARROW\nREGEN\n", new DrawingPlugin(), new CustomObjectTests.ArrowPlugin { Label = "Door\\PWindow frame" }));

        Assert.Equal("16.8|5.333|(10, 25.333, 0)|True", output[0]);
        // The label measures the same as the drawing's MText and takes the red set by the head's
        // traits.
        Assert.Equal("  mtext 16.8,5.333 [color 255,0,0 layer 0 weight ByLayer]", output[6]);
    }
}
