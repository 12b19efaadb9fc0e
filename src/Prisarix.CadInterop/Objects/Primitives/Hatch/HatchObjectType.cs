using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Hatch
{
    /// <summary>
    /// Zero is a plain hatch, so a default value denotes a hatch, not a gradient.
    /// </summary>
    [PublicAPI]
    public enum HatchObjectType
    {
        /// <summary>
        /// Hatch.
        /// </summary>
        HatchObject = 0,

        /// <summary>
        /// Gradient.
        /// </summary>
        GradientObject = 1
    }
}
