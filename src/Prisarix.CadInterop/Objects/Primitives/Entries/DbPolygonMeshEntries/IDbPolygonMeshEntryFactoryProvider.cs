/*
 * Internal provider returning a non-null DbPolygonMeshEntryFactory; UsedImplicitly stops analyzers
 * from reporting it or its members as unused.
 */
using Prisarix.Common.CodeConventions.Attributes;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbPolygonMeshEntries
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IDbPolygonMeshEntryFactoryProvider
    {
        [NotNull]
        DbPolygonMeshEntryFactory Provide();
    }
}
