/*
 * Declares the viewport entity of the CAD database, extending ICadDbEntity. It covers the
 * viewport's size and centre, the view it shows (target, direction, height, centre, twist and
 * lens), clipping, UCS, snap, grid, lighting, scale, plot settings and per-viewport layer
 * freezing. Many on/off states are read-only Is... properties paired with Set... methods, so a
 * caller changes such a state through the matching method and reads it back through the property.
 * Links to other database objects such as the background, visual style, sun and clip entity are
 * held as ObjectId values.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbViewport : ICadDbEntity
{
    double Height { get; set; }

    double Width { get; set; }

    CadPoint3D CenterPoint { get; set; }

    /// <summary>
    /// Number has only a getter here, and IsOn is read-only and paired with SetOn and SetOff.
    /// </summary>
    short Number { get; }

    bool IsOn { get; }

    CadPoint3D ViewTarget { get; set; }

    CadVector3D ViewDirection { get; set; }

    double ViewHeight { get; set; }

    CadPoint2D ViewCenter { get; set; }

    double TwistAngle { get; set; }

    double LensLength { get; set; }

    /// <summary>
    /// The clip switches are read-only and are changed through SetFrontClipOn/Off,
    /// SetBackClipOn/Off and SetFrontClipAtEyeOn/Off. The distances below are set independently of
    /// those switches.
    /// </summary>
    bool IsFrontClipOn { get; }

    bool IsBackClipOn { get; }

    bool IsFrontClipAtEyeOn { get; }

    double FrontClipDistance { get; set; }

    double BackClipDistance { get; set; }

    bool IsPerspectiveOn { get; }

    bool IsUcsFollowModeOn { get; }

    bool IsUcsIconVisible { get; }

    bool IsUcsIconAtOrigin { get; }

    bool IsFastZoomOn { get; }

    /// <summary>
    /// CircleSides, SnapIsoPair and GridMajor are ushort here, while the viewport table record uses
    /// short for SnapPair and GridMajor.
    /// </summary>
    ushort CircleSides { get; set; }

    bool IsSnapOn { get; }

    bool IsSnapIsometric { get; }

    double SnapAngle { get; set; }

    CadPoint2D SnapBasePoint { get; set; }

    CadVector2D SnapIncrement { get; set; }

    ushort SnapIsoPair { get; set; }

    bool IsGridOn { get; }

    /// <summary>
    /// Unlike IsGridOn, these grid options have setters and need no method call.
    /// </summary>
    bool IsGridBoundToLimits { get; set; }

    bool IsGridAdaptive { get; set; }

    bool IsGridSubdivisionRestricted { get; set; }

    bool IsGridFollow { get; set; }

    ushort GridMajor { get; set; }

    CadVector2D GridIncrement { get; set; }

    bool HiddenLinesRemoved { get; }

    ObjectId Background { get; set; }

    ObjectId VisualStyle { get; set; }

    bool IsDefaultLightingOn { get; set; }

    DefaultLightingType DefaultLightingType { get; set; }

    double Brightness { get; set; }

    double Contrast { get; set; }

    Color AmbientLightColor { get; set; }

    ObjectId SunId { get; }

    bool IsLocked { get; }

    [NotNull]
    IDbAnnotationScale AnnotationScale { get; set; }

    bool IsTransparent { get; }

    double CustomScale { get; set; }

    StandardScaleType StandardScale { get; set; }

    [NotNull]
    string PlotStyleSheet { get; set; }

    [NotNull]
    string EffectivePlotStyleSheet { get; }

    bool IsNonRectClipOn { get; }

    ObjectId NonRectClipEntityId { get; set; }

    ObjectId UCSName { get; }

    double Elevation { get; set; }

    bool IsUcsSavedWithViewport { get; }

    ShadePlotType ShadePlot { get; set; }

    bool PlotWireframe { get; }

    bool PlotAsRaster { get; }

    [NotNull]
    IGiToneOperatorParameters ToneOperatorParameters { get; set; }

    void SetOn();

    void SetOff();

    void SetFrontClipOn();

    void SetFrontClipOff();

    void SetBackClipOn();

    void SetBackClipOff();

    void SetFrontClipAtEyeOn();

    void SetFrontClipAtEyeOff();

    void SetPerspectiveOn();

    void SetPerspectiveOff();

    void SetUcsFollowModeOn();

    void SetUcsFollowModeOff();

    void SetUcsIconVisible();

    void SetUcsIconInvisible();

    void SetUcsIconAtOrigin();

    void SetUcsIconAtCorner();

    void SetFastZoomOn();

    void SetFastZoomOff();

    void SetSnapOn();

    void SetSnapOff();

    void SetSnapIsometric();

    void SetSnapStandard();

    void SetGridOn();

    void SetGridOff();

    void ShowHiddenLines();

    void RemoveHiddenLines();

    /// <summary>
    /// The freeze and thaw calls take NotNull arrays of layer ids, so pass an empty array, not
    /// null, when there is nothing to change.
    /// </summary>
    void FreezeLayersInViewport([NotNull] ObjectId[] ids);

    void ThawLayersInViewport([NotNull] ObjectId[] ids);

    void ThawAllLayersInViewport();

    bool IsLayerFrozenInViewport(ObjectId layerId);

    /// <summary>
    /// The result is annotated NotNull, so check its length for the case where no layers are
    /// frozen.
    /// </summary>
    [NotNull]
    ObjectId[] GetFrozenLayerList();

    void UpdateDisplay();

    /// <summary>
    /// SetSun takes the sun object itself and returns an ObjectId. SunId is the getter for the
    /// sun's id.
    /// </summary>
    ObjectId SetSun([NotNull] ICadDbObject pSun);

    void SetLocked();

    void SetUnlocked();

    void SetTransparent();

    void SetOpaque();

    void SetNonRectClipOn();

    void SetNonRectClipOff();

    /// <summary>
    /// Reports the UCS as an origin and two axis vectors through out parameters. SetUcs has
    /// overloads that take the same triple, an OrthographicView or a UCS record id.
    /// </summary>
    void GetUcs(out CadPoint3D origin, out CadVector3D xAxis, out CadVector3D yAxis);

    bool IsUcsOrthographic(out OrthographicView view);

    void SetUcs(CadPoint3D origin, CadVector3D xAxis, CadVector3D yAxis);

    void SetUcs(OrthographicView view);

    void SetUcs(ObjectId ucsId);

    void SetUcsToWorld();

    void SetElevation(double elev);

    void SetUcsPerViewport(bool ucsvp);

    /// <summary>
    /// ShadePlotId is a method, not a property. SetShadePlot sets the shade-plot type and the id
    /// together, while the ShadePlot property takes only the type.
    /// </summary>
    ObjectId ShadePlotId();

    void SetShadePlot(ShadePlotType type, ObjectId shadePlotId);
}
