/*
 * Reuses instances of T: Get pops an object that was returned earlier or builds a new one, and
 * Return runs the clearing action on an object before pushing it back on the stack.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CadInteropPools;

internal sealed class CadInteropObjectPool<T>
    where T : new()
{
    [NotNull]
    private readonly Action<T> _clearObjectsAction;

    [NotNull]
    private readonly Stack<T> _pool = new();

    public CadInteropObjectPool([NotNull] Action<T> clearObjectsAction)
    {
        Guard.ThrowIf.Argument.IsNull(clearObjectsAction);
        _clearObjectsAction = clearObjectsAction;
    }

    [NotNull]
    public T Get()
    {
        if (_pool.TryPop(out T pooledObject))
        {
            return pooledObject;
        }

        return new T();
    }

    public void Return(T objectToReturn)
    {
        Guard.ThrowIf.Argument.IsNull(objectToReturn);
        // Objects are cleared when returned rather than when fetched, so every object waiting in
        // the stack is already reset.
        _clearObjectsAction(objectToReturn);
        _pool.Push(objectToReturn);
    }
}
