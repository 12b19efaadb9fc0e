/*
 * Layout flags that can be combined. No member is zero, so a default value of this type matches no
 * name.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
[Flags]
public enum CellContentLayout
{
    Flow = 1,
    StackedHorizontal = 2,
    StackedVertical = 4
}
