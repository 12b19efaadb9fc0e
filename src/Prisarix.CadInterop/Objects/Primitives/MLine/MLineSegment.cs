/*
 * Immutable pair of parameter arrays for one multiline segment. Both must be non-null, and the
 * arrays are stored by reference, so later changes to them show through.
 */
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Objects.Primitives.MLine;

[PublicAPI]
public sealed class MLineSegment
{
    public MLineSegment(
        [NotNull] double[] areaFillParams,
        [NotNull] double[] segParams)
    {
        ThrowIf.Argument.IsNull(areaFillParams);
        ThrowIf.Argument.IsNull(segParams);

        AreaFillParams = areaFillParams;
        SegParams = segParams;
    }

    public double[] AreaFillParams { get; }
    public double[] SegParams { get; }
}
