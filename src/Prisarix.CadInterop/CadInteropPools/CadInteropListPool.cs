/*
 * Keeps one shared list pool for each element type, with a callback that clears a list and skips
 * null.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CadInteropPools;

internal static class CadInteropListPool<T>
{
    [NotNull]
    public static CadInteropObjectPool<List<T>> Instance { get; } =
        new(
            list =>
            {
                list?.Clear();
            });
}
