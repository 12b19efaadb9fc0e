/*
 * Bundles a line weight value with the mode that says how it applies, as an immutable value set
 * once by the constructor.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public struct LineWeight
    {
        public LineWeight(LineWeightValue weight, LineWeightMode lineWeightMode)
        {
            Weight = weight;
            LineWeightMode = lineWeightMode;
        }

        public LineWeightValue Weight { get; }
        public LineWeightMode LineWeightMode { get; }
    }
}
