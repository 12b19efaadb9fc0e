/*
 * Internal provider returning a non-null DbDictionaryEntryFactory; UsedImplicitly stops analyzers
 * from reporting it or its members as unused.
 */
using Prisarix.Common.CodeConventions.Attributes;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IDbDictionaryEntryFactoryProvider
    {
        [NotNull]
        DbDictionaryEntryFactory Provide();
    }
}
