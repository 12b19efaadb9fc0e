/*
 * Public table type adds nothing to IDbSymbolTable; its internal counterpart also takes
 * ICadDbObjectInternal.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbLayerTable : IDbSymbolTable
{
}

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbLayerTableInternal : IDbLayerTable, ICadDbObjectInternal
{
}
