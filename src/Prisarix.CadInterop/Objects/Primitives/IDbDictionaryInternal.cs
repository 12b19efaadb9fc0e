/*
 * Adds SetAt, which stores an object under a key, for callers inside this assembly only.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

internal interface IDbDictionaryInternal : IDbDictionary, ICadDbObjectInternal
{
    void SetAt([NotNull] string key, [NotNull] ICadDbObject value);
}
