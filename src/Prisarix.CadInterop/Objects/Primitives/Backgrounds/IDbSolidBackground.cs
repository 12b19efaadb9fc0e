/*
 * Background with one read-write solid color, extending IDbBackground.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Backgrounds
{
    [PublicAPI]
    public interface IDbSolidBackground : IDbBackground
    {
        Color ColorSolid { get; set; }
    }
}
