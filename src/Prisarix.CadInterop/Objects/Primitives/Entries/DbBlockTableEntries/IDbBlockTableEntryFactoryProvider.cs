/*
 * Internal provider returning a non-null DbBlockTableEntryFactory; UsedImplicitly stops analyzers
 * from reporting it or its members as unused.
 */
using Prisarix.Common.CodeConventions.Attributes;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbBlockTableEntries
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IDbBlockTableEntryFactoryProvider
    {
        [NotNull]
        DbBlockTableEntryFactory Provide();
    }
}
