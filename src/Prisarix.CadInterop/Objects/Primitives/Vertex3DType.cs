/*
 * Three vertex kinds, Simple, Control and Fit, numbered 0 to 2.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public enum Vertex3DType
    {
        Simple = 0,
        Control = 1,
        Fit = 2
    }
}
