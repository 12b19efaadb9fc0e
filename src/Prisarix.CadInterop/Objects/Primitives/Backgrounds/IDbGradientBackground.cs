/*
 * Gradient background: three colors (top, middle, bottom) plus horizon, height and rotation
 * values, all read-write on an IDbBackground.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Backgrounds
{
    [PublicAPI]
    public interface IDbGradientBackground : IDbBackground
    {
        Color ColorTop { get; set; }

        Color ColorMiddle { get; set; }

        Color ColorBottom { get; set; }

        double Horizon { get; set; }

        double Height  { get; set; }

        double Rotation { get; set; }
    }
}
