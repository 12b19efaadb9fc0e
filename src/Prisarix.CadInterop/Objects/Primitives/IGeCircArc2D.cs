/*
 * Public interface with no members and no base interface of its own.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IGeCircArc2D
{
}
