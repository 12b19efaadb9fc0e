/*
 * Gives read access to an input point manager's current monitor data until the cookie is marked
 * disposed. After the internal Dispose sets the flag, GetCurrentMonitorData throws
 * ObjectDisposedException.
 */
using System;
using JetBrains.Annotations;
using Prisarix.CadInterop.Services;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public class InputPointManagerCookie
    {
        [NotNull] private readonly IInputPointManager _inputPointManager;
     
        private bool _disposed;
        
        internal InputPointManagerCookie(IInputPointManager inputPointManager)
        {
            ThrowIf.Argument.IsNull(inputPointManager, nameof (inputPointManager));
            
            _inputPointManager = inputPointManager;
        }

        private void ThrowIfDisposed()
        {
            if (_disposed)
                throw new ObjectDisposedException(GetType().FullName);
        }

        /// <summary>
        /// Only sets the flag and leaves the manager untouched. The class does not implement
        /// IDisposable, so a using statement cannot call this.
        /// </summary>
        internal void Dispose()
        {
            _disposed = true;
        }

        public EntitiesUnderCursorMonitorData GetCurrentMonitorData()
        {
            ThrowIfDisposed();
            
            return _inputPointManager.GetCurrentMonitorData();
        }
    }
}
