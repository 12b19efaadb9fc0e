/*
 * Jogged radius dimension: center and chord point, an override center, a jog point and jog angle,
 * and extension-arc angles.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Dimensions
{
    [PublicAPI]
    public interface IDbRadialDimensionLarge : IDbDimension
    {
        CadPoint3D Center { get; set; }

        CadPoint3D ChordPoint { get; set; }

        CadPoint3D OverrideCenter { get; set; }

        CadPoint3D JogPoint { get; set; }

        double JogAngle { get; set; }

        /// <summary>
        /// The override center, the jog point and the text position can each be set both through a
        /// Pp method taking a point and through a property setter.
        /// </summary>
        void SetOverrideCenterPp(CadPoint3D overrideCenterPointPp);

        void SetJogPointPp(CadPoint3D jogPointPp);

        void SetTextPositionPp(CadPoint3D textPointPp);

        double ExtArcStartAngle { get; set; }

        double ExtArcEndAngle { get; set; }
    }
}
