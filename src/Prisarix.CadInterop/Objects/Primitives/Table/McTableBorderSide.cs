/*
 * Flag values for cell sides; All is 0xff, which also covers the bits above the four named sides.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Table;

[PublicAPI, Flags]
public enum McTableBorderSide
{
    Left = 1,
    Top = 2,
    Right = 4,
    Bottom = 8,
    All = 0xff
}
