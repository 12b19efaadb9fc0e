/*
 * Internal provider returning a non-null DbSymbolTableEntryFactory; UsedImplicitly stops analyzers
 * from reporting it or its members as unused.
 */
using Prisarix.Common.CodeConventions.Attributes;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IDbSymbolTableEntryFactoryProvider
    {
        [NotNull]
        DbSymbolTableEntryFactory Provide();
    }
}
