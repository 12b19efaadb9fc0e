using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Hatch
{
    /// <summary>
    /// Normal is zero, so default(HatchStyle) selects odd-parity hatching; keep the explicit values
    /// unchanged.
    /// </summary>
    [PublicAPI]
    public enum HatchStyle
    {
        /// <summary>
        /// Hatches using odd parity rule.
        /// </summary>
        Normal = 0,

        /// <summary>
        /// Hatches only the outermost region.
        /// </summary>
        Outer = 1,

        /// <summary>
        /// Hatches using entire area.
        /// </summary>
        Ignore = 2
    }
}
