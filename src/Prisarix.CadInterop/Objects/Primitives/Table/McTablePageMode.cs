/*
 * Page modes that IMcTable.GetPageMode reports; Single is zero.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Table;

[PublicAPI]
public enum McTablePageMode
{
    Single = 0,
    ByRowCount = 1,
    ByHeight = 2,
    Direct = 3
}
