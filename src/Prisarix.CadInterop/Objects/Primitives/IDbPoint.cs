namespace Prisarix.CadInterop.Objects.Primitives;

using JetBrains.Annotations;

/// <summary>
/// Thickness and Normal take the same form here as on IDbLine and IDbCircle. EcsRotation is a plain
/// double with no range stated here.
/// </summary>
[PublicAPI]
public interface IDbPoint : ICadDbEntity
{
    /// <summary>
    /// Gets or sets teh position of this point.
    /// </summary>
    CadPoint3D Position { get; set; }

    /// <summary>
    /// Gets or sets the thickness of this point.
    /// </summary>
    double Thickness { get; set; }

    /// <summary>
    /// Gets or sets the normal of this point.
    /// </summary>
    CadVector3D Normal { get; set; }

    /// <summary>
    /// Gets or sets teh ECS rotation of this point.
    /// </summary>
    double EcsRotation { get; set; }
}

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbPointInternal : IDbPoint, ICadDbObjectInternal
{
}
