/*
 * Cell value types for table cells; Auto at zero is the default value.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Table;

[PublicAPI]
public enum McTableCellValueType
{
    Auto = 0,
    Number = 1,
    String = 2,
    NumberScientific = 3
}
