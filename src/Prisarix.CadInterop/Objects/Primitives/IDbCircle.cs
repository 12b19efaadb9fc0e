namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// <para>This class represents the circle entity.</para>
    /// </summary>
    [PublicAPI]
    public interface IDbCircle : IDbCurve
    {
        /// <summary>
        /// Center of the circle.
        /// </summary>
        CadPoint3D Center { get; set; }

        /// <summary>
        /// Radius of the circle.
        /// </summary>
        double Radius { get; set; }

        /// <summary>
        /// Thickness of the circle.
        /// </summary>
        double Thickness { get; set; }

        /// <summary>
        ///  Normal of the circle.
        /// </summary>
        CadVector3D Normal { get; set; }
    }

    /// <summary>
    /// Marked implicitly used with members so code analysis does not report it or its members as
    /// unused.
    /// </summary>
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IDbCircleInternal : IDbCircle, ICadDbObjectInternal
    {
    }
}
