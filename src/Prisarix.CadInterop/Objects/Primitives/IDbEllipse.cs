/*
 * Declares an ellipse curve by center, normal, major axis and radius ratio, with start and end
 * angles or parameters that limit it. Get and Set move every defining value at once.
 */
namespace Prisarix.CadInterop.Objects.Primitives;

using System;
using JetBrains.Annotations;

[PublicAPI]
public interface IDbEllipse : IDbCurve
{
    CadPoint3D Center { get; set; }

    /// <summary>
    /// Normal, MajorAxis and MinorAxis are read-only here, so the only way to change them is
    /// through Set.
    /// </summary>
    CadVector3D Normal { get; }

    CadVector3D MajorAxis { get; }

    CadVector3D MinorAxis { get; }

    double RadiusRatio { get; set; }

    double StartAngle { get; set; }

    double EndAngle { get; set; }

    void SetStartParam(double startParam);

    void SetEndParam(double endParam);

    double ParamAtAngle(double angle);

    double AngleAtParam(double param);

    void Get(out CadPoint3D center, out CadVector3D unitNormal, out CadVector3D majorAxis, out double radiusRatio, out double startAngle, out double endAngle);

    /// <summary>
    /// The defaults give a full ellipse: the start angle is 0 and the end angle is 2π, about 6.2832
    /// radians.
    /// </summary>
    void Set(CadPoint3D center, CadVector3D unitNormal, CadVector3D majorAxis, double radiusRatio, double startAngle = 0, double endAngle = 2 * Math.PI);
}

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbEllipseInternal : IDbEllipse, ICadDbObjectInternal
{
}
