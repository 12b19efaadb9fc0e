/*
 * DGN reference declaring one method, which sets the cross-reference depth.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Dgn
{
    [PublicAPI]
    public interface IDbDgnReference : IDbUnderlayDefinition
    {
        void SetXrefDepth(int depth);
    }
}
