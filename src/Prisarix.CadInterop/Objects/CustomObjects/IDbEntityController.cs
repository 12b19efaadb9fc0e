using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.CustomObjects;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbEntityController :
    IDbObjectController,
    INativeObjectHolder
{
    ObjectId BlockId();

    [NotNull, MustUseReturnValue]
    DbExtents GetGeomExtents();

    [NotNull, MustUseReturnValue]
    CadPoint3D[] GetGripPoints();

    [NotNull, MustUseReturnValue]
    CadPoint3D[] GetOsnapPoints(OsnapMode osnapMode,
        GsMarker gsSelectionMark,
        CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform);

    [UsedImplicitly]
    void MoveGripPointsAt([NotNull] int[] indices, CadVector3D offset);

    [UsedImplicitly]
    void RecordGraphicsModified(bool graphicsModified = true);

    Color Color();
    void SetColor(Color color);
    void SetTransparency(Transparency transparency);

    [UsedImplicitly]
    ObjectId LayerId();

    [UsedImplicitly, NotNull]
    string Layer();

    [UsedImplicitly]
    void SetLayer(ObjectId layerId, bool doSubEntities = true,
        bool allowHiddenLayer = false);

    [UsedImplicitly]
    void SetLayer(string layerName,
        bool doSubEntities = true,
        bool allowHiddenLayer = false);

    LineWeight LineWeight();

    void SetLineWeight(LineWeight lineWeight, bool doSubEntities = true);
}
