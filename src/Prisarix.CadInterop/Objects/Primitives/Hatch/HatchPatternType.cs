using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Hatch
{
    /// <summary>
    /// Here UserDefined is 0 and PreDefined is 1, the reverse of GradientPatternType, so don't cast
    /// between them.
    /// </summary>
    [PublicAPI]
    public enum HatchPatternType
    {
        /// <summary>
        /// User defined hatch pattern type.
        /// </summary>
        UserDefined = 0,

        /// <summary>
        /// Predefined hatch pattern type.
        /// </summary>
        PreDefined = 1,

        /// <summary>
        /// Custom defined hatch pattern type.
        /// </summary>
        CustomDefined = 2
    }
}
