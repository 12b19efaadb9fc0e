/*
 * Integer is 0, Precision1 to Precision9 are 1 to 9, and Auto is -1, so
 * default(McTableCellPrecision) is Integer, not Auto.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Table;

[PublicAPI]
public enum McTableCellPrecision
{
    Auto = -1,

    Integer = 0,
    Precision1 = 1,
    Precision2 = 2,
    Precision3 = 3,
    Precision4 = 4,
    Precision5 = 5,
    Precision6 = 6,
    Precision7 = 7,
    Precision8 = 8,
    Precision9 = 9,
}
