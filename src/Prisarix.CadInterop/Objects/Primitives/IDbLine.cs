namespace Prisarix.CadInterop.Objects.Primitives;

using JetBrains.Annotations;

/// <summary>
/// StartPoint and EndPoint are set independently, and nothing in this interface keeps them apart.
/// </summary>
[PublicAPI]
public interface IDbLine : IDbCurve
{
    /// <summary>
    /// Gets or sets the starting point for this line.
    /// </summary>
    CadPoint3D StartPoint { get; set; }

    /// <summary>
    /// Gets or sets the end point for this line.
    /// </summary>
    CadPoint3D EndPoint { get; set; }

    /// <summary>
    /// Gets or sets the thickness for this line.
    /// </summary>
    double Thickness { get; set; }

    /// <summary>
    /// Gets or sets the normal for this line.
    /// </summary>
    CadVector3D Normal { get; set; }
}

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbLineInternal : IDbLine, ICadDbObjectInternal
{
}
