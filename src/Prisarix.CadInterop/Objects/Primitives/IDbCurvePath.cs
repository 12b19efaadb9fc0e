/*
 * Named path exposing an entity id, with geometry set from a 3D curve.
 */
namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public interface IDbCurvePath : IDbNamedPath
    {
        ObjectId EntityId { get; }
        void SetGeometry([NotNull]  IGeCurve3D value);
    }
}
