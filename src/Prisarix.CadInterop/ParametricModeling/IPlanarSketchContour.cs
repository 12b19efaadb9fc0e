/*
 * A public interface that declares no members and extends no other interface.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.ParametricModeling;

[PublicAPI]
public interface IPlanarSketchContour
{
}
