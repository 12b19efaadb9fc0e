/*
 * Declares viewport table records, whose corners, UCS follow, icon, grid and snap settings are all
 * plain settable properties, plus the graphics-system view exposed through GsView. The internal
 * interface joins the public one with ICadDbObjectInternal, and IGsView exposes a view id and the
 * pixel density at a point.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbViewportTableRecord : IDbAbstractViewTableRecord
{
    CadPoint2D LowerLeftCorner { get; set; }

    CadPoint2D UpperRightCorner { get; set; }

    bool UCSFollowMode { get; set; }

    ushort CircleSides { get; set; }

    bool FastZoomsEnabled { get; set; }

    bool IconEnabled { get; set; }

    bool IconAtOrigin { get; set; }

    bool GridEnabled { get; set; }

    CadPoint2D GridIncrements { get; set; }

    bool SnapEnabled { get; set; }

    bool IsometricSnapEnabled { get; set; }

    /// <summary>
    /// SnapPair and GridMajor are short here but ushort on IDbViewport, so copying values between
    /// the two needs a range check.
    /// </summary>
    short SnapPair { get; set; }

    double SnapAngle { get; set; }

    CadPoint2D SnapBase { get; set; }

    CadPoint2D SnapIncrements { get; set; }

    [NotNull]
    IGsView GsView { get; set; }

    bool IsUcsSavedWithViewport { get; set; }

    bool IsGridBoundToLimits { get; set; }

    bool IsGridAdaptive { get; set; }

    bool IsGridSubdivisionRestricted { get; set; }

    bool IsGridFollow { get; set; }

    short GridMajor { get; set; }
}

/// <summary>
/// UsedImplicitly with WithMembers tells the analyser that the interface and its members are used
/// even when no reference to them is visible.
/// </summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbViewportTableRecordInternal : IDbViewportTableRecord, ICadDbObjectInternal
{
}

[PublicAPI]
public interface IGsView
{
    /// <summary>
    /// includePerspective defaults to true, so calls that omit it take perspective into account.
    /// </summary>
    CadPoint2D PixelsInUnitSquare(CadPoint3D position, bool includePerspective = true);

    GsViewId Id { get; }
}
