// Stand-in for the maker's Prisarix.Scaffolding disposable base classes.
namespace Prisarix.Scaffolding
{
    public abstract class BaseDisposable : IDisposable
    {
        private int _isDisposed;

        protected bool IsDisposed => Volatile.Read(ref _isDisposed) != 0;

        public void Dispose()
        {
            if (Interlocked.Exchange(ref _isDisposed, 1) != 0)
                return;

            FreeManagedResources();
            FreeUnmanagedResources();
            GC.SuppressFinalize(this);
        }

        protected void ThrowIfDisposed()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        protected virtual void FreeManagedResources()
        { }

        protected virtual void FreeUnmanagedResources()
        { }
    }

    public abstract class Disposable : BaseDisposable;
}
