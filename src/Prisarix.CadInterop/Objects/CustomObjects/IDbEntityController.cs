/*
 * Internal entity controller combining IDbObjectController and INativeObjectHolder with every
 * entity operation ICadDbEntity exposes publicly, under the same method names and default values.
 * Getters are methods rather than properties, and most setters take a subentity flag that defaults
 * to true. Parameter names and the nullability of GetGeomExtents differ from the public interface,
 * so a change to one side should be checked against the other.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.CustomObjects;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbEntityController :
    IDbObjectController,
    INativeObjectHolder
{
    ObjectId BlockId();

    /// <summary>
    /// Marked never null here, while ICadDbEntity.GetGeomExtents is marked CanBeNull, so a caller
    /// of the public method still has to handle null.
    /// </summary>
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

    /// <summary>
    /// The subentity flag is spelled doSubEntities in both SetLayer overloads and in SetLineWeight
    /// but doSubentities elsewhere, and the layer name is layerName rather than newVal; calls with
    /// named arguments must use the exact spelling of the overload they target.
    /// </summary>
    [UsedImplicitly]
    void SetLayer(ObjectId layerId, bool doSubEntities = true,
        bool allowHiddenLayer = false);

    [UsedImplicitly]
    void SetLayer(string layerName,
        bool doSubEntities = true,
        bool allowHiddenLayer = false);

    LineWeight LineWeight();

    void SetLineWeight(LineWeight lineWeight, bool doSubEntities = true);

    Transparency Transparency();

    [NotNull]
    string PlotStyleName();

    PlotStyleNameType GetPlotStyleNameId(ObjectId id);

    void SetPlotStyleName([NotNull] string newName, bool doSubentities = true);
    void SetPlotStyleName(PlotStyleNameType type, ObjectId newId, bool doSubentities = true);

    [NotNull]
    string LineType();
    ObjectId LineTypeId();

    void SetLineType([NotNull] string newVal, bool doSubentities = true);
    void SetLineType(ObjectId newVal, bool doSubentities = true);

    [NotNull]
    string Material();
    ObjectId MaterialId();

    void SetMaterial([NotNull] string newVal, bool doSubentities = true);
    void SetMaterial(ObjectId newVal, bool doSubentities = true);

    /// <summary>
    /// vsType defaults to VisualStyleType.Full on both the setter and the getter, so calls without
    /// it use the same style type.
    /// </summary>
    void SetVisualStyle(ObjectId visualStyleId, VisualStyleType vsType = VisualStyleType.Full, bool doSubentities = true);
    ObjectId VisualStyleId(VisualStyleType vsType = VisualStyleType.Full);

    IGiMapper GetMaterialMapper();
    void SetMaterialMapper(IGiMapper mapper, bool doSubentities = true);

    double LineTypeScale();
    void SetLineTypeScale(double newValue, bool doSubentities = true);

    Visibility Visibility();
    void SetVisibility(Visibility newVal, bool doSubentities = true);

    CollisionType CollisionType();

    bool CastShadows();
    void SetCastShadows(bool newVal);

    bool ReceiveShadows();
    void SetReceiveShadows(bool newVal);

    /// <summary>
    /// Copies from another entity, marked never null; the subentity flag defaults to true as with
    /// the other setters.
    /// </summary>
    void SetPropertiesFrom([NotNull] ICadDbEntity entity, bool doSubentities = true);

    bool IsPlanar();
    void GetPlane(CadPlane plane, Planarity planarity);

    void SetDatabaseDefaults();
    void SetDatabaseDefaults([NotNull] CadDatabaseCookie database);
}
