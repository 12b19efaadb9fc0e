/*
 * Internal provider with two methods, one returning the poly-face mesh vertex entry factory and
 * one the face entry factory, both non-null. UsedImplicitly stops analyzers from reporting it or
 * its members as unused.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Guard;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IDbPolyFaceMeshEntryFactoryProvider
    {
        [NotNull]
        DbPolyFaceMeshVertexEntryFactory ProvideVertexEntryFactory();

        [NotNull]
        DbPolyFaceMeshFaceEntryFactory ProvideFaceEntryFactory();
    }
}
