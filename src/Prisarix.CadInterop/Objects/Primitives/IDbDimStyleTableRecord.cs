/*
 * Declares a dimension style record that adds a read-only recompute flag.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbDimStyleTableRecord : IDbSymbolTableRecord
{
    bool IsModifiedForRecompute { get; }
}
