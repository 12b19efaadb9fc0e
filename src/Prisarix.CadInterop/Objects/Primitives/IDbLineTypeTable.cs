/*
 * Public table type adds nothing to IDbSymbolTable; its internal counterpart also takes
 * ICadDbObjectInternal.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbLineTypeTable : IDbSymbolTable
{
}

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbLineTypeTableInternal : IDbLineTypeTable, ICadDbObjectInternal
{
}
