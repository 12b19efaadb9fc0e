/*
 * Wraps an IDocManager and turns the raw documents and databases it returns into cookie objects,
 * keeping one cookie per underlying document or database so that repeated lookups during this
 * struct's lifetime give back the same instance. Every method that yields a document or database
 * routes it through one of the two FromCache overloads, which create and record a cookie the first
 * time they see it. With Available or Restricted availability both caches are rented from pools,
 * and Dispose disposes every cached cookie and returns both dictionaries. With Unavailable, shared
 * static dictionaries are used and Dispose leaves them alone. Methods that return ids, counts or
 * flags forward straight to the wrapped manager and never touch the caches.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CadInterop.CadInteropPools;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    [PublicAPI]
    public readonly ref struct DocManager
    {
        [NotNull]
        private readonly IDocManager _docManager;

        /// <summary>
        /// Fixed at construction. It decides whether the caches are pooled, the flag passed to each
        /// new document cookie, and the last argument of SendStringToExecute.
        /// </summary>
        private readonly CadAvailability _availability;

        /// <summary>
        /// Filled lazily by FromCache. When the dictionary came from the pool, its cookies are
        /// disposed in Dispose.
        /// </summary>
        [NotNull]
        private readonly Dictionary<ICadDocument, CadDocumentCookie> _documentCookies;

        [NotNull]
        private readonly Dictionary<ICadDatabase, CadDatabaseCookie> _databaseCookies;

        
        /// <summary>
        /// Availability defaults to Available. The switch picks where the caches come from. Any
        /// value outside the three known members throws ArgumentOutOfRangeException, after the
        /// wrapped manager has already passed its null check.
        /// </summary>
        internal DocManager([NotNull] IDocManager docManager, CadAvailability availability = CadAvailability.Available)
        {
            Guard.ThrowIf.Argument.IsNull(docManager, nameof(docManager));
            _docManager = docManager;
            _availability = availability;
            switch (availability)
            {
                case CadAvailability.Available:
                case CadAvailability.Restricted:
                    _documentCookies = CadInteropDictionaryPool<ICadDocument, CadDocumentCookie>.Instance.Get();
                    _databaseCookies = CadInteropDictionaryPool<ICadDatabase, CadDatabaseCookie>.Instance.Get();
                    break;
                case CadAvailability.Unavailable:
                    // Unavailable instances share these static dictionaries instead of renting
                    // them. Dispose returns early in that mode, so cookies added here stay in them
                    // across instances.
                    _documentCookies = StubDocumentCookies;                   
                    _databaseCookies = StubDatabaseCookies;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(availability), availability, null);
            }
        }

        [NotNull]
        private static readonly Dictionary<ICadDocument, CadDocumentCookie> StubDocumentCookies = new Dictionary<ICadDocument, CadDocumentCookie>();

        [NotNull]
        private static readonly Dictionary<ICadDatabase, CadDatabaseCookie> StubDatabaseCookies = new Dictionary<ICadDatabase, CadDatabaseCookie>();


        /// <summary>
        /// Returns the cached cookie for the database, or creates, stores and returns a new one.
        /// Asking twice for the same database therefore gives the same cookie object both times.
        /// </summary>
        [NotNull]
        private CadDatabaseCookie FromCache([NotNull] ICadDatabase database)
        {
            if (!_databaseCookies.TryGetValue(database, out var cookie))
            {
                cookie = new CadDatabaseCookie(database);
                _databaseCookies.Add(database, cookie);
            }
            return cookie;
        }


        [NotNull]
        private CadDocumentCookie FromCache([NotNull] ICadDocument document)
        {
            if (!_documentCookies.TryGetValue(document, out var cookie))
            {
                // The second argument is true only for Available. A Restricted manager still
                // caches cookies but creates them with false.
                cookie = new CadDocumentCookie(document, _availability == CadAvailability.Available);
                _documentCookies.Add(document, cookie);
            }
            return cookie;
        }


        /// <summary>
        /// Returns null when the host reports no document backed by the given database; otherwise
        /// returns that document's cached cookie.
        /// </summary>
        [MustUseReturnValue]
        [CanBeNull]
        public CadDocumentCookie Document(CadDatabaseCookie database)
        {
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            var document = _docManager.Document(database.Database);
            if (document == null)
                return null;
            return FromCache(document);
        }


        /// <summary>
        /// A new list is built on each call, but its elements come from the cache, so two calls
        /// share cookie instances for the same documents.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        [MustUseReturnValue]
        public IReadOnlyList<CadDocumentCookie> GetDocuments()
        {
            var documents = _docManager.GetDocuments();
            var cookies = new List<CadDocumentCookie>(documents.Count);
            foreach (var document in documents)
                cookies.Add(FromCache(document));
            return cookies;
        }


        [MustUseReturnValue]
        public int DocumentCount()
        {
            return _docManager.DocumentCount();
        }

        [CanBeNull]
        [MustUseReturnValue]
        public CadDocumentCookie ActiveDocument()
        {
            var cadDocument = _docManager.ActiveDocument();
            if (cadDocument == null)
                return null;
            return FromCache(cadDocument);
        }
        

        [MustUseReturnValue]
        public bool IsApplicationContext()
        {
            return _docManager.IsApplicationContext();
        }


        /// <summary>
        /// Any exception thrown while running the delegate is offered to
        /// CadApplication.OnUnhandledException. It is rethrown with its original stack trace only
        /// when that handler returns false; otherwise it is swallowed here.
        /// </summary>
        public void ExecuteInApplicationContext([NotNull] ApplicationContextDelegate applicationContextDelegate)
        {
            try
            {
                _docManager.ExecuteInApplicationContext(applicationContextDelegate);
            }
            catch (Exception e)
            {
                if (!CadApplication.OnUnhandledException(_docManager, e))
                    throw;
            }
        }


        /// <summary>
        /// The final argument passed on is true whenever availability is Restricted or Unavailable.
        /// </summary>
        public void SendStringToExecute([NotNull] string @string, bool activate = true, bool wrapUpInactiveDoc = false,
            bool echoString = true)
        {
            Guard.ThrowIf.Argument.IsNull(@string, nameof(@string));
            _docManager.SendStringToExecute(@string, activate, wrapUpInactiveDoc, echoString,
                _availability != CadAvailability.Available);
        }


        public void DisableDocumentActivation()
        {
            _docManager.DisableDocumentActivation();
        }


        public void EnableDocumentActivation()
        {
            _docManager.EnableDocumentActivation();
        }


        [MustUseReturnValue]
        public bool IsDocumentActivationEnabled()
        {
            return _docManager.IsDocumentActivationEnabled();
        }


        /// <summary>
        /// Unlike Document and ActiveDocument, there is no null check before FromCache, so the code
        /// relies on the wrapped call to return a document.
        /// </summary>
        [NotNull]
        [MustUseReturnValue]
        public CadDocumentCookie AppContextNewDocument([NotNull] string templateName)
        {
            Guard.ThrowIf.Argument.IsNull(templateName, nameof(templateName));
            var cadDocument = _docManager.AppContextNewDocument(templateName);
            return FromCache(cadDocument);
        }
        
        [ContractAnnotation("=> true, documentCookie : notnull; => false")]
        [MustUseReturnValue]
        public bool TryAppContextOpenDocument([NotNull] string drawingName, out CadDocumentCookie documentCookie)
        {
            Guard.ThrowIf.Argument.IsNull(drawingName, nameof(drawingName));
            if (_docManager.TryAppContextOpenDocument(drawingName, out var document))
            {
                documentCookie = FromCache(document);
                return true;
            }
            documentCookie = null;
            return false;
        }


        public void AppContextOpenDocument([NotNull] IDocOpenParams parameters)
        {
            Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));
            _docManager.AppContextOpenDocument(parameters);
        }


        /// <summary>
        /// A missing file returns false without asking the host to open it. On success, the
        /// returned TemporaryDatabase gets the cached database cookie together with the wrapped
        /// manager.
        /// </summary>
        [ContractAnnotation("=> true, temporaryDatabase : notnull; => false, temporaryDatabase : null")]
        [MustUseReturnValue]
        public bool TryReadDatabase([NotNull] string filePath, out TemporaryDatabase temporaryDatabase)
        {
            Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));
            if (System.IO.File.Exists(filePath) && _docManager.TryOpenDatabase(filePath, out var database))
            {
                temporaryDatabase = new TemporaryDatabase(FromCache(database), _docManager);
                return true;
            }
            temporaryDatabase = null;
            return false;
        }
        
        
        public bool TryNewDocument([NotNull] string filePath, [NotNull] string templateName, DatabaseVisualStyle visualStyle)
        {
            Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));
            Guard.ThrowIf.Argument.IsNull(templateName, nameof(templateName));
            return _docManager.TryNewDocument(filePath, templateName, visualStyle);
        }


        public void OpenDocument()
        {
            _docManager.OpenDocument();
        }
        
        
        public void ZoomTo([NotNull] CadDocumentCookie document, [NotNull] DbExtents dbExtents, double scale)
        {
            Guard.ThrowIf.Argument.IsNull(dbExtents, nameof(dbExtents));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            _docManager.ZoomTo(document.Document, dbExtents, scale);
        }


        /// <summary>
        /// Returns an id rather than a cookie, so nothing is added to the database cache;
        /// CreateEmptyDatabase behaves the same way.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public CadDatabaseId OpenOrCreateDatabase([NotNull] string path)
        {
            Guard.ThrowIf.Argument.IsNull(path, nameof(path));
            return _docManager.OpenOrCreateDatabase(path);
        }


        [MustUseReturnValue]
        [NotNull]
        public CadDatabaseId CreateEmptyDatabase()
        {
            return _docManager.CreateEmptyDatabase();
        }


        /// <summary>
        /// Fails the precondition, before anything is written, when the host still reports a
        /// document backed by this database. The cookie stays in the cache afterwards and is
        /// disposed only with the rest in Dispose.
        /// </summary>
        public void WriteAndReleaseDatabase([NotNull] CadDatabaseCookie database, [NotNull] string path)
        {
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            Guard.ThrowIf.Argument.IsNull(path, nameof(path));
            Guard.ThrowIf.Precondition.Failed(_docManager.Document(database.Database) == null,
                "Cannot release a database that backs an open document");
            _docManager.WriteAndReleaseDatabase(database.Database, path);
            
        }


        /// <summary>
        /// Same precondition as WriteAndReleaseDatabase, but nothing is written to a path.
        /// </summary>
        public void ReleaseDatabase([NotNull] CadDatabaseCookie database)
        {
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));
            Guard.ThrowIf.Precondition.Failed(_docManager.Document(database.Database) == null,
                "Cannot release a database that backs an open document");
            _docManager.ReleaseDatabase(database.Database);
        }


        /// <summary>
        /// With Unavailable this returns at once, so the static stub dictionaries are never handed
        /// to a pool. Otherwise each cached cookie is disposed before its dictionary goes back to
        /// its pool, documents first and then databases. The fields still point at the returned
        /// dictionaries, so the struct must not be used after this call.
        /// </summary>
        internal void Dispose()
        {
            if (_availability == CadAvailability.Unavailable)
                return;
            foreach (var documentCookie in _documentCookies.Values)
                documentCookie.Dispose();
            CadInteropDictionaryPool<ICadDocument, CadDocumentCookie>.Instance.Return(_documentCookies);
            foreach (var databaseCookie in _databaseCookies.Values)
                databaseCookie.Dispose();
            CadInteropDictionaryPool<ICadDatabase, CadDatabaseCookie>.Instance.Return(_databaseCookies);
        }
    }
}
