/*
 * Text flow choices for IDbMText.FlowDirection; ByStyle is last, at 4.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.MText;

[PublicAPI]
public enum FlowDirection
{
    LtoR = 0,
    RtoL = 1,
    TtoB = 2,
    BtoT = 3,
    ByStyle = 4,
}
