/*
 * Image background settings: a non-null file name, three display switches, and X/Y offset and
 * scale pairs. Unlike the other backgrounds here, it does not extend IDbBackground.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Backgrounds
{
    [PublicAPI]
    public interface IDbImageBackground
    {
        [NotNull]
        string ImageFilename { get; set; }

        bool FitToScreen { get; set; }

        bool MaintainAspectRatio { get; set; }

        bool UseTiling { get; set; }

        double XOffset { get; set; }

        double YOffset { get; set; }

        double XScale { get; set; }

        double YScale { get; set; }
    }
}
