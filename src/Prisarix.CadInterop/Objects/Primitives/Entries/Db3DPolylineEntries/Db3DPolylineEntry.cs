/*
 * Entry that adds its object to one 3D polyline as a vertex when Append is called. The polyline is
 * fixed when the entry is built. Append hands the same object back to the caller.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.Db3DPolylineEntries;

internal sealed class Db3DPolylineEntry<TObject> : CadDbEntryBase<TObject>
    where TObject : class, IDb3DPolylineVertex
{
    [NotNull] private readonly IDb3DPolylineInternal _polylineInternal;

    public Db3DPolylineEntry([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal, [NotNull] IDb3DPolylineInternal polylineInternal)
            : base(cadPrimitivesFactoryInternal)
    {
        Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
        Guard.ThrowIf.Argument.IsNull(polylineInternal);

        _polylineInternal = polylineInternal;
    }

    public override TObject Append()
    {
        // Appending after the entry is closed throws here, before the polyline is touched, so a
        // closed entry never adds a vertex.
        ThrowIfClosed();

        _polylineInternal
                .AppendVertex(Object);

        return Object;
    }
}
