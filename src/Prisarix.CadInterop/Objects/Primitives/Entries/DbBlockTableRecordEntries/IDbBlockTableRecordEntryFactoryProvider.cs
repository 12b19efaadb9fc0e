/*
 * Internal provider returning a non-null DbBlockTableRecordEntryFactory; UsedImplicitly stops
 * analyzers from reporting it or its members as unused.
 */
using Prisarix.Common.CodeConventions.Attributes;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IDbBlockTableRecordEntryFactoryProvider
    {
        [NotNull]
        DbBlockTableRecordEntryFactory Provide();
    }
}
