/*
 * Internal provider returning a non-null Db3DPolylineEntryFactory; UsedImplicitly stops analyzers
 * from reporting it or its members as unused.
 */
using Prisarix.Common.CodeConventions.Attributes;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.Db3DPolylineEntries
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IDb3DPolylineEntryFactoryProvider
    {
        [NotNull]
        Db3DPolylineEntryFactory Provide();
    }
}
