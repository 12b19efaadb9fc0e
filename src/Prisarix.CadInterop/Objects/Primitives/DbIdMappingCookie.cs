/*
 * Wraps an ID mapping that has an original and a destination database, exposing its pairs and both
 * databases, the databases as cookies. Every member first checks that this object has not been
 * disposed. Database cookies are created on demand through GetOrAdd on _databaseCookies, keyed by
 * the underlying database. Disposing this object disposes each cookie stored there but leaves the
 * wrapped mapping alone.
 */
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public sealed class DbIdMappingCookie : Disposable, IEnumerable<DbIdPair>
    {
        /// <summary>
        /// Holds the cookies so that FreeManagedResources can dispose them; no entry is removed
        /// before then.
        /// </summary>
        [NotNull] private readonly Dictionary<ICadDatabase, CadDatabaseCookie> _databaseCookies = 
            new Dictionary<ICadDatabase,CadDatabaseCookie>();
        [NotNull]
        private readonly IDbIdMapping _idMapping;
        
        internal DbIdMappingCookie([NotNull]IDbIdMapping idMapping)
        {
            ThrowIf.Argument.IsNull(idMapping, nameof(idMapping));
            
            _idMapping = idMapping;
        }

        [NotNull]
        internal IDbIdMapping IdMapping
        {
            get
            {
                ThrowIfDisposed();
                
                return _idMapping;
            }
        }
        
        [CanBeNull]
        public CadDatabaseCookie OriginalDatabase
        {
            get
            {
                ThrowIfDisposed();
                
                var database = _idMapping.OriginalDatabase;
                
                // A mapping with no original database gives null, and nothing is cached for it.
                if (database == null)
                    return null;
                
                return _databaseCookies.GetOrAdd(database, () => new CadDatabaseCookie(database));
            }
        }

        [CanBeNull]
        public CadDatabaseCookie DestinationDatabase
        {
            get
            {
                ThrowIfDisposed();
                
                var database = _idMapping.DestinationDatabase;
                        
                if (database == null)
                    return null;
                    
                return _databaseCookies.GetOrAdd(database, () => new CadDatabaseCookie(database));
            }
            set
            {
                ThrowIfDisposed();
                
                // Only the wrapped database reaches the mapping, and null clears it. The cookie
                // passed in is not stored; a later get goes through GetOrAdd keyed by that
                // database.
                _idMapping.DestinationDatabase = value?.Database;
            }
        }

        public IEnumerator<DbIdPair> GetEnumerator()
        {
            // The check runs only when the enumerator is requested; the enumerator returned comes
            // straight from the mapping.
            ThrowIfDisposed();
            
            return _idMapping.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            ThrowIfDisposed();
            
            return GetEnumerator();
        }

        protected override void FreeManagedResources()
        {
            foreach (var cookie in _databaseCookies.Values)
                cookie.Dispose();
        }
    }
}
