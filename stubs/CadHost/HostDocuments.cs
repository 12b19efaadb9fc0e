// Stand-in for the CAD program's document manager and documents: documents over in-memory databases,
// one of them active, with their lock, title and read-only state, and the databases opened without a document.
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace CadHost;

internal sealed class HostDocManager : IDocManager, ICurrentDocumentSwitcher
{
    private readonly CadHostApplication _host;
    private readonly List<HostDocument> _documents = new();
    private readonly Dictionary<CadDatabaseId, HostDatabase> _databases = new();
    private HostDocument _active;
    private bool _activationEnabled = true;
    private bool _inApplicationContext;

    internal HostDocManager(CadHostApplication host) => _host = host;

    internal HostDocument Active => _active;

    /// <summary>Opens the document the CAD starts with.</summary>
    internal void Start() => Activate(AddDocument(HostDatabase.CreateNew(), "Drawing1.dwg"));

    internal HostDatabase Database(CadDatabaseId id) => _databases[id];

    private HostDocument AddDocument(HostDatabase database, string fileName)
    {
        OpenDatabase(database);
        var document = new HostDocument(_host, database, fileName);
        _documents.Add(document);
        _host.DocManagerReactor.DocumentCreated(document);
        return document;
    }

    private void OpenDatabase(HostDatabase database)
    {
        _databases.Add(database.Id, database);
        database.Open(_host.DatabaseProvider);
        _host.EditorReactor.DatabaseConstructed(database.Proxy);
        if (database.Proxy.GetFilename().Length > 0)
            _host.EditorReactor.EndDwgOpen(database.Proxy.GetFilename(), database.Proxy);
    }

    internal void Activate(HostDocument document)
    {
        if (document == _active)
            return;
        if (!_activationEnabled)
            throw new InvalidOperationException("Document activation is disabled");

        _host.DocManagerReactor.DocumentToBeActivated(document);
        if (_active != null)
            _host.DocManagerReactor.DocumentToBeDeactivated(_active);
        _active = document;
        _host.DocManagerReactor.DocumentActivated(document);
    }

    internal void Close(HostDocument document)
    {
        _host.DocManagerReactor.DocumentToBeDestroyed(document);
        _documents.Remove(document);
        document.Dispose();
        ReleaseDatabase(document.HostDatabase.Proxy);
        if (_active == document)
            _active = null;
        _host.DocManagerReactor.DocumentDestroyed(document.FileName);
        if (_active == null && _documents.Count > 0)
            Activate(_documents[^1]);
    }

    public ICadDocument Document(ICadDatabase database) => _documents.FirstOrDefault(d => d.Database.Id.Equals(database.Id));

    public IReadOnlyList<ICadDocument> GetDocuments() => _documents;

    public int DocumentCount() => _documents.Count;

    public ICadDocument ActiveDocument() => _active;

    public bool IsApplicationContext() => _inApplicationContext;

    public void ExecuteInApplicationContext(ApplicationContextDelegate applicationContextDelegate)
    {
        ThrowIf.Argument.IsNull(applicationContextDelegate);
        var was = _inApplicationContext;
        _inApplicationContext = true;
        try
        {
            applicationContextDelegate(default);
        }
        finally
        {
            _inApplicationContext = was;
        }
    }

    public void SendStringToExecute(string @string, bool activate = true, bool wrapUpInactiveDoc = false, bool echoString = true, bool setFocus = false) =>
        _host.Console.TrySendStringToExecute(@string, activate, wrapUpInactiveDoc, echoString);

    public void DisableDocumentActivation() => SetActivation(false);

    public void EnableDocumentActivation() => SetActivation(true);

    private void SetActivation(bool enabled)
    {
        _activationEnabled = enabled;
        _host.DocManagerReactor.DocumentActivationModified(enabled);
    }

    public bool IsDocumentActivationEnabled() => _activationEnabled;

    public ICadDocument AppContextNewDocument(string templateName)
    {
        ThrowIf.Argument.IsNull(templateName);
        var database = File.Exists(templateName) ? HostDrawingFile.Read(templateName) : HostDatabase.CreateNew();
        var document = AddDocument(database, $"Drawing{_documents.Count + 1}.dwg");
        Activate(document);
        return document;
    }

    public bool TryAppContextOpenDocument(string drawingName, out ICadDocument document)
    {
        ThrowIf.Argument.IsNull(drawingName);
        document = null;
        if (!File.Exists(drawingName))
            return false;

        var opened = AddDocument(HostDrawingFile.Read(drawingName), drawingName);
        Activate(opened);
        document = opened;
        return true;
    }

    public void AppContextOpenDocument(IDocOpenParams parameters) =>
        throw new NotSupportedException("The stand-in CAD opens documents by name");

    public bool TryOpenDatabase(string filePath, out ICadDatabase database)
    {
        ThrowIf.Argument.IsNull(filePath);
        database = null;
        if (!File.Exists(filePath))
            return false;

        var opened = HostDrawingFile.Read(filePath);
        OpenDatabase(opened);
        database = opened.Proxy;
        return true;
    }

    public void ReleaseDatabase(ICadDatabase database)
    {
        ThrowIf.Argument.IsNull(database);
        if (!_databases.Remove(database.Id, out var released))
            throw new ArgumentException("The database is not open", nameof(database));

        _host.EditorReactor.DatabaseToBeDestroyed(database);
        released.Release();
    }

    public bool TryNewDocument(string filePath, string templateName, DatabaseVisualStyle visualStyle)
    {
        ThrowIf.Argument.IsNull(filePath);
        ThrowIf.Argument.IsNull(templateName);
        var database = File.Exists(templateName) ? HostDrawingFile.Read(templateName) : HostDatabase.CreateNew();
        database.Proxy.SetVisualStyle(visualStyle);
        HostDrawingFile.Write(database, filePath);
        Activate(AddDocument(database, filePath));
        return true;
    }

    public void OpenDocument() => throw new NotSupportedException("The stand-in CAD has no file dialog");

    public void ZoomTo(ICadDocument document, DbExtents dbExtents, double scale) => ((HostDocument)document).ZoomTo(dbExtents, scale);

    public CadDatabaseId OpenOrCreateDatabase(string path)
    {
        ThrowIf.Argument.IsNull(path);
        var database = File.Exists(path) ? HostDrawingFile.Read(path) : HostDatabase.CreateNew();
        OpenDatabase(database);
        return database.Id;
    }

    public CadDatabaseId CreateEmptyDatabase()
    {
        var database = HostDatabase.CreateNew();
        OpenDatabase(database);
        return database.Id;
    }

    public void WriteAndReleaseDatabase(ICadDatabase database, string path)
    {
        ThrowIf.Argument.IsNull(database);
        ThrowIf.Argument.IsNull(path);
        HostDrawingFile.Write(_databases[database.Id], path);
        ReleaseDatabase(database);
    }

    public ICurrentDocumentCookie WorkWith(ICadDocument document)
    {
        ThrowIf.Argument.IsNull(document);
        var previous = _active;
        Activate((HostDocument)document);
        return new CurrentDocumentCookie(this, previous);
    }

    private sealed class CurrentDocumentCookie(HostDocManager manager, HostDocument previous) : ICurrentDocumentCookie
    {
        public void Dispose()
        {
            if (previous != null && manager._documents.Contains(previous))
                manager.Activate(previous);
        }
    }
}

internal sealed class HostDocument : ICadDocument
{
    private readonly CadHostApplication _host;
    private readonly Stack<DocLockMode> _locks = new();
    private string _title;

    internal HostDocument(CadHostApplication host, HostDatabase database, string fileName)
    {
        _host = host;
        HostDatabase = database;
        FileName = fileName;
        _title = Path.GetFileName(fileName);
        IsReadOnly = File.Exists(fileName) && new FileInfo(fileName).IsReadOnly;
        InputPoints = new HostInputPointManager(host, this);
        Selection = new HostSelectionSetManager(host, this);
    }

    internal HostDatabase HostDatabase { get; }

    internal bool Closed { get; private set; }

    public void WasClosed() => Closed = true;

    public string FileName { get; }

    public DocLockMode MyLockMode => _locks.Count > 0 ? _locks.Peek() : DocLockMode.NotLocked;

    public string DocTitle
    {
        get => _title;
        set => _title = value ?? throw new ArgumentNullException(nameof(value));
    }

    public bool IsReadOnly { get; }

    public bool IsQuiescent => _locks.Count == 0;

    public ICadDatabase Database => HostDatabase.Proxy;

    internal HostInputPointManager InputPoints { get; }

    internal HostSelectionSetManager Selection { get; }

    public IInputPointManager InputPointManager => InputPoints;

    public ISelectionSetManager SelectionSetManager => Selection;

    /// <summary>The document is closed or the CAD ends: its reactor classes go.</summary>
    internal void Dispose()
    {
        InputPoints.Dispose();
        Selection.Dispose();
    }

    public void Lock(DocLockMode docLockMode = DocLockMode.Write, string commandName = null, bool prompt = true)
    {
        if (IsReadOnly && docLockMode is DocLockMode.Write or DocLockMode.XWrite)
            throw new InvalidOperationException($"{FileName} is read-only");

        var previous = MyLockMode;
        _locks.Push(docLockMode);
        if (HostVetoController.Vetoes(() => _host.DocManagerReactor.DocumentLockModeChanged(this, previous, docLockMode, docLockMode, commandName ?? string.Empty)))
        {
            _locks.Pop();
            throw new InvalidOperationException($"The lock of {FileName} was vetoed");
        }
    }

    public void Unlock()
    {
        if (_locks.Count == 0)
            throw new InvalidOperationException($"{FileName} is not locked");

        var previous = _locks.Pop();
        _host.DocManagerReactor.DocumentLockModeChanged(this, previous, MyLockMode, MyLockMode, string.Empty);
    }

    public void Close() => _host.Documents.Close(this);

    public void Activate() => _host.Documents.Activate(this);

    public DocLockMode LockMode(bool includeMyLocks = false) => includeMyLocks ? MyLockMode : DocLockMode.NotLocked;

    public void FlushGraphics()
    {
    }

    internal void ZoomTo(DbExtents extents, double scale) => _host.Views.ZoomTo(this, extents, scale);
}
