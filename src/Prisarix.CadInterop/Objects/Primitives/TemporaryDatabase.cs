/*
 * Owns a database cookie for the length of a using block. When disposed, it hands the cookie's
 * database to the document manager for release.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Guard;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public sealed class TemporaryDatabase : Disposable
    {
        [NotNull]
        private readonly CadDatabaseCookie _databaseCookie;
        [NotNull]
        private readonly IDocManager _docManager;

        internal TemporaryDatabase([NotNull] CadDatabaseCookie databaseCookie, [NotNull] IDocManager docManager)
        {
            Guard.ThrowIf.Argument.IsNull(databaseCookie, nameof(databaseCookie));
            Guard.ThrowIf.Argument.IsNull(docManager, nameof(docManager));
            _databaseCookie = databaseCookie;
            _docManager = docManager;
        }

        [NotNull]
        public CadDatabaseCookie Get()
        {
            return _databaseCookie;
        }
        /// <summary>
        /// Release goes through the Disposable base's unmanaged cleanup path and through the
        /// document manager. The cookie object stays referenced, so Get still returns it after
        /// disposal.
        /// </summary>
        protected override void FreeUnmanagedResources()
        {
            _docManager.ReleaseDatabase(_databaseCookie.Database);
        }
    }
}
