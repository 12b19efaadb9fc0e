using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Hatch
{
    /// <summary>
    /// Zero is PreDefinedGradient here, while zero means UserDefined in HatchPatternType.
    /// </summary>
    [PublicAPI]
    public enum GradientPatternType
    {
        /// <summary>
        /// Predefined gradient type.
        /// </summary>
        PreDefinedGradient = 0,

        /// <summary>
        /// User defined gradient type.
        /// </summary>
        UserDefinedGradient = 1,
    }
}
