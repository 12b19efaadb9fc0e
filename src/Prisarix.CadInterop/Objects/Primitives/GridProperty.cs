/*
 * Grid line property bits from 0x01 to 0x20. All ORs the six of them together to make 0x3F, so a
 * new bit stays outside All unless it is added there.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
[Flags]
public enum GridProperty
{
    Invalid = 0,
    LineStyle = 0x00000001,
    LineWeight = 0x00000002,
    Linetype = 0x00000004,
    Color = 0x00000008,
    Visibility = 0x00000010,
    DoubleLineSpacing = 0x00000020,
    All = LineStyle | LineWeight | Linetype | Color | Visibility | DoubleLineSpacing
}
