/*
 * Cell content kinds written as binary bits that can be combined; Unknown is the empty set, zero.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
[Flags]
public enum CellContentType
{
    Unknown = 0b0000,
    Value = 0b0001,
    Field = 0b0010,
    Block = 0b0100
}
