namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// This class represents an Arc.
    /// </summary>
    [PublicAPI]
    public interface IDbArc : IDbCurve
    {
        /// <summary>
        /// The center of the arc.
        /// </summary>
        CadPoint3D Center { get; set; }

        /// <summary>
        /// The radius of the arc.
        /// </summary>
        double Radius { get; set; }

        /// <summary>
        /// The start angle of the arc.
        /// </summary>
        double StartAngle { get; set; }

        /// <summary>
        /// The end angle of the arc.
        /// </summary>
        double EndAngle { get; set; }

        /// <summary>
        /// The thickness of the arc
        /// </summary>
        double Thickness { get; set; }

        /// <summary>
        /// The normal to the arc.
        /// </summary>
        CadVector3D Normal { get; set; }
    }

    /// <summary>
    /// As with the other internal interfaces, this adds no members. UsedImplicitly with WithMembers
    /// keeps JetBrains analysis from flagging the arc members as unused, and it has no effect at
    /// run time.
    /// </summary>
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IDbArcInternal : IDbArc, ICadDbObjectInternal
    {
    }
}
