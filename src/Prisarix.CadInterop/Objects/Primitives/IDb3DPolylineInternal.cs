/*
 * Internal 3D polyline view that adds AppendVertex, taking an IDb3DPolylineVertex, to the public
 * contract.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

interface IDb3DPolylineInternal :
    IDb3DPolyline
    , ICadDbObjectInternal
{
    void AppendVertex([NotNull] IDb3DPolylineVertex vertex);
}
