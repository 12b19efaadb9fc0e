/*
 * Internal disposable text helper that gives a width, a height and a non-null read-only list of
 * bounding points.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.MText;

internal interface IMTextInternal : IDisposable
{
    double ActualWidth();
    double ActualHeight();
    [NotNull]
    IReadOnlyList<CadPoint3D> GetBoundingPoints();
}
