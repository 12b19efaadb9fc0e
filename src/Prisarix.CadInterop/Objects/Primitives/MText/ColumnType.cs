/*
 * Column modes for IDbMText.ColumnType; NoColumns is zero and is the default value.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.MText;

[PublicAPI]
public enum ColumnType
{
    NoColumns = 0,
    StaticColumns = 1,
    DynamicColumns = 2,
}
