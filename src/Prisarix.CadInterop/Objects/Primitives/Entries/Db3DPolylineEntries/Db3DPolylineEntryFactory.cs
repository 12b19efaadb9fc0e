/*
 * Builds 3D polyline vertex entries bound to the polyline given as the argument. The base class's
 * public Create supplies the primitives factory and records each entry, so disposing this factory
 * closes all of them. Each call builds a new entry, even for the same polyline.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.Db3DPolylineEntries;

internal sealed class Db3DPolylineEntryFactory : EntryFactoryBase<IDb3DPolylineInternal, IDb3DPolylineVertex>
{
    internal Db3DPolylineEntryFactory([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
            : base(cadPrimitivesFactoryInternal)
    {
        Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
    }

    protected override CadDbEntryBase<T> Create<T>(ICadPrimitivesFactoryInternal factory, IDb3DPolylineInternal argument)
    {
        ThrowIfDisposed();

        Guard.ThrowIf.Argument.IsNull(argument);
        Guard.ThrowIf.Argument.IsNull(factory);

        return new Db3DPolylineEntry<T>(factory, argument);
    }
}
