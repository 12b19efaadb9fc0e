/*
 * Public entity contract over ICadDbObject: it reads and writes an entity's display properties
 * (color, transparency, layer, line type, material, visual style, plot style, line weight,
 * visibility, shadows), queries its geometry extents, grips and snap points, and moves grips.
 * Getters are methods rather than properties. Most setters take a doSubentities flag that defaults
 * to true; SetColor, SetTransparency and the shadow setters do not take one.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects;

[PublicAPI]
public interface ICadDbEntity :
    ICadDbObject
{
    ObjectId BlockId();

    Color Color();
    void SetColor(Color color);

    Transparency Transparency();
    void SetTransparency(Transparency transparency);

    [NotNull]
    string PlotStyleName();

    PlotStyleNameType GetPlotStyleNameId(ObjectId id);

    void SetPlotStyleName(
        [NotNull] string newName, bool doSubentities = true);

    void SetPlotStyleName(PlotStyleNameType type,
        ObjectId newId, bool doSubentities = true);

    [NotNull]
    string Layer();
    ObjectId LayerId();

    /// <summary>
    /// allowHiddenLayer defaults to false; the two overloads pick the layer by name or by ObjectId.
    /// </summary>
    void SetLayer(
        [NotNull] string newVal, bool doSubentities = true,
        bool allowHiddenLayer = false);
    void SetLayer(
        ObjectId layerId, bool doSubEntities = true,
        bool allowHiddenLayer = false);

    [NotNull]
    string LineType();

    ObjectId LineTypeId();

    void SetLineType(
        [NotNull] string newVal,
        bool doSubentities = true);
    void SetLineType(
        ObjectId newVal, bool doSubentities = true);

    [NotNull]
    string Material();

    ObjectId MaterialId();

    void SetMaterial(
        [NotNull] string newVal, bool doSubentities = true);
    void SetMaterial(
        ObjectId newVal, bool doSubentities = true);

    /// <summary>
    /// vsType defaults to VisualStyleType.Full on both this setter and VisualStyleId.
    /// </summary>
    void SetVisualStyle(
        ObjectId visualStyleId,
        VisualStyleType vsType = VisualStyleType.Full,
        bool doSubentities = true);

    ObjectId VisualStyleId(VisualStyleType vsType = VisualStyleType.Full);

    IGiMapper GetMaterialMapper();

    void SetMaterialMapper(IGiMapper mapper,
        bool doSubentities = true);

    double LineTypeScale();

    void SetLineTypeScale(double newValue,
            bool doSubentities = true);

    Visibility Visibility();

    void SetVisibility(Visibility newVal,
            bool doSubentities = true);

    LineWeight LineWeight();

    void SetLineWeight(LineWeight newVal,
            bool doSubentities = true);

    CollisionType CollisionType();

    bool CastShadows();
    void SetCastShadows(bool newVal);

    bool ReceiveShadows();
    void SetReceiveShadows(bool newVal);

    void SetPropertiesFrom(
        [NotNull] ICadDbEntity entity,
        bool doSubentities = true);

    bool IsPlanar();

    void GetPlane(
        CadPlane plane,
        Planarity planarity);

    void SetDatabaseDefaults();

    void SetDatabaseDefaults(
        [NotNull] CadDatabaseCookie database);

    /// <summary>
    /// Marked CanBeNull and must-use, so callers have to handle a missing extents result.
    /// </summary>
    [MustUseReturnValue, CanBeNull]
    DbExtents GetGeomExtents();

    [MustUseReturnValue, NotNull]
    CadPoint3D[] GetGripPoints();

    /// <summary>
    /// Receives the mode, selection marker, pick point, last point and view transform; the result
    /// is marked never null.
    /// </summary>
    [MustUseReturnValue, NotNull]
    CadPoint3D[] GetOsnapPoints(
        OsnapMode osnapMode,
        GsMarker gsSelectionMark,
        CadPoint3D pickPoint,
        CadPoint3D lastPoint,
        CadMatrix3D viewXform);

    /// <summary>
    /// One offset vector is given for the whole index array.
    /// </summary>
    void MoveGripPointsAt(
        [NotNull] int[] indices,
        CadVector3D offset);

    /// <summary>
    /// Called without an argument, it passes true.
    /// </summary>
    void RecordGraphicsModified(bool graphicsModified = true);
}
