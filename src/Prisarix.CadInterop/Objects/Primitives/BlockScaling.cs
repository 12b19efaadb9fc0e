/*
 * Block scaling choice with implicit values Any = 0 and Uniform = 1.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public enum BlockScaling
{
   Any,
   Uniform
}
