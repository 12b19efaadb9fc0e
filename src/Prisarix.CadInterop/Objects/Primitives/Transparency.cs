/*
 * Describes transparency either as an explicit alpha value or as inherited from the layer or the
 * block, with the mode saying which one applies.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public struct Transparency
    {
        public Transparency(byte alpha)
        {
            Alpha = alpha;
            TransparencyMode = TransparencyMode.ByAlpha;
        }

        [MustUseReturnValue]
        public static Transparency ByLayer()
        {
            // The inherited modes carry alpha 0. Only the internal constructor can pair some other
            // alpha with a mode other than ByAlpha.
            return new Transparency(0, TransparencyMode.ByLayer);
        }

        [MustUseReturnValue]
        public static Transparency ByBlock()
        {
            return new Transparency(0, TransparencyMode.ByBlock);
        }

        [UsedImplicitly]
        internal Transparency(byte alpha, TransparencyMode transparencyMode)
        {
            Alpha = alpha;
            TransparencyMode = transparencyMode;
        }

        public byte Alpha { get; }

        public TransparencyMode TransparencyMode { get; }
    }
}
