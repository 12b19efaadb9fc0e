using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.CadInterop.Objects.Primitives.Runtime;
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
