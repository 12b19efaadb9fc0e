/*
 * Builds face entries bound to the poly-face mesh given as the argument. Face records go through
 * AppendFace, while the sibling vertex factory uses AppendVertex. The base class records each
 * entry so that disposal closes it.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries;

internal sealed class DbPolyFaceMeshFaceEntryFactory : EntryFactoryBase<IDbPolyFaceMeshInternal, IDbFaceRecord>
{
    internal DbPolyFaceMeshFaceEntryFactory([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
            : base(cadPrimitivesFactoryInternal)
    {
        Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
    }

    protected override CadDbEntryBase<T> Create<T>(ICadPrimitivesFactoryInternal factory, IDbPolyFaceMeshInternal argument)
    {
        ThrowIfDisposed();

        Guard.ThrowIf.Argument.IsNull(argument);
        Guard.ThrowIf.Argument.IsNull(factory);

        return new DbPolyFaceMeshFaceEntry<T>(factory, argument);
    }
}
