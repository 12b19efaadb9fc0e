/*
 * Drives the host with scripted console input and checks which application, document, database,
 * object and view reactor events fire, and in what order, from the log one plug-in keeps. The
 * plug-in registers itself with every reactor registry in Init. It also adds commands whose bodies
 * provoke the events: a point pick, a command whose document lock it vetoes, a session command
 * that creates a database, a run of layer edits, and attempts to unregister a reactor that was
 * never registered. Each test runs a script through Host.Run, then compares the recorded strings,
 * often filtered, with the expected sequence.
 */
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
using Prisarix.CadInterop.Reactors.DatabaseReactors;
using Prisarix.CadInterop.Reactors.MouseClickReactor;
using Prisarix.CadInterop.Reactors.ObjectReactors;
using Prisarix.CadInterop.Reactors.ViewReactor;
using Xunit;

namespace Prisarix.CadInterop.Tests;

public sealed class ReactorTests
{
    /// <summary>A plug-in that hears every reactor event and writes it down; its commands make the events happen.</summary>
    public sealed class ReactorPlugin : IEditorReactor, IDocManagerReactor, IQuitReactor, IOnIdleReactor, IMouseClickReactor, IDbObjectReactor, IDatabaseReactor, IViewReactor
    {
        /// <summary>
        /// Every callback appends one string here, and the tests compare this list, in order, with
        /// the expected events.
        /// </summary>
        public readonly List<string> Heard = new();
        /// <summary>
        /// Count of quit requests still to veto; BeginQuit decrements it on every call, vetoed or
        /// not.
        /// </summary>
        public int QuitVetoes;
        /// <summary>
        /// Name of the command whose document lock DocumentLockModeChanged vetoes.
        /// </summary>
        public string VetoedLock;
        /// <summary>
        /// Id of the layer made by the deep clone; Copied stores it and Objects reopens it to erase
        /// it.
        /// </summary>
        private ObjectId _copy;

        public void Init(InitParameters parameters)
        {
            var env = parameters.CadEnvironment;
            env.EditorReactorRegistrator.Registrate(this);
            env.DocManagerReactorRegistrator.Registrate(this);
            env.QuitReactorRegistrator.Registrate(this);
            env.OnIdleReactorRegistrator.InitializeReactor(this);
            env.MouseClickReactorRegistrator.Register(this);
            env.ViewReactorManager.AddViewReactor(this);
            env.UnhandledException += OnUnhandledException;
            var commands = env.CadCommandManager;
            commands.AddCadCommand(new ModalCadCommand("T", "PICK", "", ModalCadCommandType.Modal, (e, d) => e.InputManager.TryGetPoint(d, "Point:", out _, out _)));
            // The body never runs here: the lock for LOCKED is vetoed first, so "ran" is absent
            // from the expected log and the command is reported as failed.
            commands.AddCadCommand(new ModalCadCommand("T", "LOCKED", "", ModalCadCommandType.Modal, (_, _) => Heard.Add("ran")));
            // A session command; the expected log shows no lock events around NEWDB, only the
            // database construction.
            commands.AddCadCommand(new SessionCadCommand("T", "NEWDB", "", SessionCadCommandType.Session, e => e.DocManager.CreateEmptyDatabase()));
            commands.AddCadCommand(new ModalCadCommand("T", "OBJECTS", "", ModalCadCommandType.Modal, Objects));
            commands.AddCadCommand(new ModalCadCommand("T", "UNKNOWN", "", ModalCadCommandType.Modal, Unknown));
        }

        /// <summary>
        /// Only the exception handler is detached; the reactor registrations made in Init stay as
        /// they are.
        /// </summary>
        public void Uninit(UninitParameters parameters) => parameters.CadEnvironment.UnhandledException -= OnUnhandledException;

        /// <summary>
        /// Logs the sender's type name and the exception message, then marks the exception handled;
        /// in the OBJECTS test, the events after the throwing Modified callback still arrive.
        /// </summary>
        private void OnUnhandledException(object sender, CadUnhandledExceptionEventArgs args)
        {
            Heard.Add($"unhandled {sender.GetType().Name} {((Exception)args.ExceptionObject).Message}");
            args.IsHandled = true;
        }

        private void Objects(CadEnvironment env, CadDocumentCookie document)
        {
            var db = document.Database;
            // The database reactor is attached before any object is touched, so every database
            // event of this command is heard; it is detached again after the last step.
            env.DatabaseReactorRegister.AddReactor(db, this);
            Assert.True(env.OpenCadObjectService.TryOpen<IDbLayerTableRecord>(db.LayerZero(), OpenMode.ForRead, out var layer));
            env.DbObjectReactorRegister.AddReactor(layer, this);
            // Closing the layer opened for read gives the first "closed" from the object reactor
            // just attached.
            layer.Close();
            // Cloning layer zero into the same database's layer table yields begin clone, db
            // appended, copied True and end clone 1. Copied also fills _copy, which the erase
            // below relies on.
            db.DeepCloneObjects([db.LayerZero()], db.GetLayerTableId(), db, false);
            Assert.True(env.OpenCadObjectService.TryOpen(db.LayerZero(), OpenMode.ForWrite, out layer));
            // Changing the layer yields opened for modify, db opened for modify, the throwing
            // Modified, db modified and, on Close, closed.
            layer.IsOff = true;
            layer.Close();
            // The clone carries no object reactor, so its erase is heard only by the database
            // reactor: db opened for modify, db erased True, db modified.
            Assert.True(env.OpenCadObjectService.TryOpen(_copy, OpenMode.ForWrite, out layer));
            layer.Erase();
            layer.Close();
            // Yields LTSCALE will change and LTSCALE changed through the database reactor.
            db.SetLtScale(2);
            env.DatabaseReactorRegister.RemoveReactor(db, this);
        }

        private void Unknown(CadEnvironment env, CadDocumentCookie document)
        {
            // A fresh instance that no registry has seen, so each removal below is expected to
            // throw ArgumentException.
            var stranger = new ReactorPlugin();
            try
            {
                env.EditorReactorRegistrator.Unregistrate(stranger);
            }
            catch (ArgumentException e)
            {
                // Each caught message gets a prefix ending in a colon, which is how the test picks
                // these lines out of the log.
                Heard.Add($"editor: {e.Message}");
            }

            try
            {
                env.DatabaseReactorRegister.RemoveReactor(document.Database, stranger);
            }
            catch (ArgumentException e)
            {
                Heard.Add($"database: {e.Message}");
            }

            try
            {
                env.ViewReactorManager.RemoveViewReactor(stranger);
            }
            catch (ArgumentException e)
            {
                Heard.Add($"view: {e.Message}");
            }
        }

        public void CommandWillStart(CadEnvironment env, string name) => Heard.Add($"start {name}");
        public void CommandEnded(CadEnvironment env, string name) => Heard.Add($"ended {name}");
        public void CommandCanceled(CadEnvironment env, string name) => Heard.Add($"cancelled {name}");
        public void CommandFailed(CadEnvironment env, string name) => Heard.Add($"failed {name}");
        public void EndDwgOpen(CadEnvironment env, string filename, CadDatabaseCookie database) => Heard.Add("dwg open");
        public void DatabaseToBeDestroyed(CadEnvironment env, CadDatabaseCookie database) => Heard.Add("database to be destroyed");
        public void DatabaseConstructed(CadEnvironment env, CadDatabaseCookie database) => Heard.Add("database constructed");
        public void SaveComplete(CadEnvironment env, CadDatabaseCookie database, string actualName, bool isAutoSave) => Heard.Add("save complete");
        public void BeginQuit(CadEnvironment env) => Heard.Add("editor quit");
        public void InitialDwgFileOpenComplete(CadEnvironment env, CadDatabaseCookie database) => Heard.Add($"initial {env.DocManager.Document(database).FileName}");
        public void BeginSave(CadEnvironment env, CadDatabaseCookie database, string intendedName, bool isAutoSave) => Heard.Add("begin save");
        public void BeginDeepClone(CadEnvironment env, CadDatabaseCookie databaseTo, DbIdMappingCookie idMapping) => Heard.Add("begin clone");
        public void AbortDeepClone(CadEnvironment env, DbIdMappingCookie idMapping) => Heard.Add("abort clone");
        public void EndDeepClone(CadEnvironment env, DbIdMappingCookie idMapping) => Heard.Add($"end clone {idMapping.Count()}");

        public void DocumentCreated(CadEnvironment env, CadDocumentCookie document) => Heard.Add("document created");
        public void DocumentToBeDestroyed(CadEnvironment env, CadDocumentCookie document) => Heard.Add("document to be destroyed");
        public void DocumentDestroyed(CadEnvironment env, string fileName) => Heard.Add("document destroyed");
        public void DocumentToBeActivated(CadEnvironment env, CadDocumentCookie document) => Heard.Add("document to be activated");
        public void DocumentToBeDeactivated(CadEnvironment env, CadDocumentCookie document) => Heard.Add("document to be deactivated");
        public void DocumentActivationModified(CadEnvironment env, bool activation) => Heard.Add("activation modified");
        public void DocumentActivated(CadEnvironment env, CadDocumentCookie document) => Heard.Add("document activated");

        public void DocumentLockModeChanged(CadEnvironment env, IDocManagerReactorController controller, CadDocumentCookie document,
            DocLockMode myPreviousMode, DocLockMode myCurrentMode, DocLockMode currentMode, string commandName)
        {
            // Unlock events carry an empty command name, as in "lock Write->NotLocked ". Vetoing
            // the lock for VetoedLock makes that command fail before its body runs.
            Heard.Add($"lock {myPreviousMode}->{myCurrentMode} {commandName}");
            if (commandName == VetoedLock)
                controller.Veto();
        }

        public void BeginQuit(IQuitReactorController controller)
        {
            Heard.Add("quit");
            // Post-decrement: with QuitVetoes = 1, the first quit sees 1 > 0 and is vetoed,
            // leaving 0; the next sees 0 > 0, goes through and leaves -1.
            if (QuitVetoes-- > 0)
                controller.Veto();
        }

        public bool NeedToReact() => true;
        public void OnIdle(CadEnvironment env) => Heard.Add("idle");
        public void OnMouseClicked(CadEnvironment env) => Heard.Add("click");

        public void Cancelled(CadEnvironment env, ICadDbObjectReadOnly dbObject) => Heard.Add("object cancelled");
        /// <summary>
        /// Stores the clone's id in _copy as a side effect and logs whether it differs from the
        /// source id; the test expects True.
        /// </summary>
        public void Copied(CadEnvironment env, ICadDbObjectReadOnly dbObject, ICadDbObjectReadOnly newObject) => Heard.Add($"copied {!(_copy = newObject.ObjectId).Equals(dbObject.ObjectId)}");
        public void Erased(CadEnvironment env, ICadDbObjectReadOnly dbObject, bool erased) => Heard.Add($"erased {erased}");
        public void Goodbye(CadEnvironment env, ICadDbObjectReadOnly dbObject) => Heard.Add("goodbye");
        public void OpenedForModify(CadEnvironment env, ICadDbObjectReadOnly dbObject) => Heard.Add("opened for modify");
        /// <summary>
        /// The exception goes to OnUnhandledException, whose log line names DbObjectReactorInternal
        /// as the sender, and the events after it still follow.
        /// </summary>
        public void Modified(CadEnvironment env, ICadDbObjectReadOnly dbObject) => throw new InvalidOperationException("modified");
        public void SubObjModified(CadEnvironment env, ICadDbObjectReadOnly dbObject) => Heard.Add("sub-object modified");
        public void ModifyUndone(CadEnvironment env, ICadDbObjectReadOnly dbObject) => Heard.Add("modify undone");
        public void ModifiedXData(CadEnvironment env, ICadDbObjectReadOnly dbObject) => Heard.Add("xdata modified");
        public void Unappended(CadEnvironment env, ICadDbObjectReadOnly dbObject) => Heard.Add("unappended");
        public void Reappended(CadEnvironment env, ICadDbObjectReadOnly dbObject) => Heard.Add("reappended");
        public void ObjectClosed(CadEnvironment env, ObjectId id) => Heard.Add("closed");

        public void ObjectAppended(CadEnvironment env, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject) => Heard.Add("db appended");
        public void ObjectUnAppended(CadEnvironment env, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject) => Heard.Add("db unappended");
        public void ObjectReAppended(CadEnvironment env, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject) => Heard.Add("db reappended");
        public void ObjectOpenedForModify(CadEnvironment env, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject) => Heard.Add("db opened for modify");
        public void ObjectModified(CadEnvironment env, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject) => Heard.Add("db modified");
        public void ObjectErased(CadEnvironment env, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject, bool erased) => Heard.Add($"db erased {erased}");
        public void HeaderSysVarWillChange(CadEnvironment env, CadDatabaseReadonlyCookie database, string name) => Heard.Add($"{name} will change");
        public void HeaderSysVarChanged(CadEnvironment env, CadDatabaseReadonlyCookie database, string name) => Heard.Add($"{name} changed");
        public void ProxyResurrectionCompleted(CadEnvironment env, CadDatabaseReadonlyCookie database, string appName, ObjectId[] ids) => Heard.Add("resurrected");
        public void Goodbye(CadEnvironment env, CadDatabaseReadonlyCookie database) => Heard.Add("db goodbye");

        /// <summary>
        /// Logs the viewport id, the X and Y of the world-to-eye origin and the X of
        /// PixelInUnitSquare. The window 0,0 to 80,60 logs -40,-30 and 10, and the ten times
        /// smaller window 0,0 to 8,6 logs -4,-3 and 100.
        /// </summary>
        public void ViewUpdated(CadDocumentCookie document, ViewProps props) =>
            Heard.Add($"view {props.ViewPortId} {props.WorldToEye.Origin.X},{props.WorldToEye.Origin.Y} {props.PixelInUnitSquare.X}");

        public void ViewsSetChanged(CadDocumentCookie document, IReadOnlySet<nuint> ids) => Heard.Add($"views {string.Join(",", ids)}");
    }

    [Fact]
    public void ApplicationReactors_HearCommands_Locks_Clicks_Idle_AndAQuitThatAVetoKeepsRunning()
    {
        // The script picks a point, cancels a second pick, runs LOCKED, quits once (vetoed) and
        // runs NEWDB; the end of input then brings a second quit, which is no longer vetoed.
        var plugin = new ReactorPlugin { QuitVetoes = 1, VetoedLock = "LOCKED" };

        var output = Host.Run("PICK\n1,2\nPICK\n\u0003\nLOCKED\nQUIT\nNEWDB\n", plugin);

        // Each finished command and the vetoed quit are followed by an idle event, while the final
        // quit at the end of input is not.
        Assert.Equal(new[]
        {
            "initial Drawing1.dwg",
            "start PICK", "lock NotLocked->Write PICK", "click", "lock Write->NotLocked ", "ended PICK", "idle",
            "start PICK", "lock NotLocked->Write PICK", "lock Write->NotLocked ", "cancelled PICK", "idle",
            "start LOCKED", "lock NotLocked->Write LOCKED", "failed LOCKED", "idle",
            "editor quit", "quit", "idle",
            "start NEWDB", "database constructed", "ended NEWDB", "idle",
            "editor quit", "quit",
        }, plugin.Heard);
        Assert.Contains("Command LOCKED failed: The lock of Drawing1.dwg was vetoed", output);
        Assert.Contains("Quit vetoed.", output);
    }

    [Fact]
    public void ObjectAndDatabaseReactors_HearClone_Modify_Erase_Close_AndAHeaderVariable_AReactorExceptionReachesUnhandledException()
    {
        var plugin = new ReactorPlugin();

        Host.Run("OBJECTS\n", plugin);

        // Starts at the OBJECTS command, drops lock events and stops at the first idle, so only
        // this command's own events are compared.
        var heard = plugin.Heard.SkipWhile(h => h != "start OBJECTS").Where(h => !h.StartsWith("lock"));
        Assert.Equal(new[]
        {
            "start OBJECTS",
            "closed",
            "begin clone", "db appended", "copied True", "end clone 1",
            "opened for modify", "db opened for modify", "unhandled DbObjectReactorInternal modified", "db modified", "closed",
            "db opened for modify", "db erased True", "db modified",
            "LTSCALE will change", "LTSCALE changed",
            "ended OBJECTS",
        }, heard.TakeWhile(h => h != "idle"));
    }

    [Fact]
    public void ViewReactors_HearTheZoomCommand()
    {
        var plugin = new ReactorPlugin();

        Host.Run("ZOOM\n0,0\n80,60\nZOOM\n0,0\n8,6\n", plugin);

        // The viewport set change comes first, then one update per ZOOM window.
        Assert.Equal(new[] { "views 1", "view 1 -40,-30 10", "view 1 -4,-3 100" }, plugin.Heard.Where(h => h.StartsWith("view")));
    }

    [Fact]
    public void UnregisteringAReactorThatWasNeverRegistered_Throws()
    {
        var plugin = new ReactorPlugin();

        Host.Run("UNKNOWN\n", plugin);

        // One refusal per registry, in the order Unknown tries them.
        Assert.Equal(new[]
        {
            "editor: Inner collection has no current reactor",
            "database: Inner collection has no current reactor",
            "view: Inner collection has no current reactor",
        }, plugin.Heard.Where(h => h.Contains(':')));
    }
}
