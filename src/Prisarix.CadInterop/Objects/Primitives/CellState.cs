/*
 * Cell lock, link and modification state bits. AllCellStates ORs together every non-zero member,
 * giving 127, so a new bit stays outside it unless it is added there.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
[Flags]
public enum CellState
{
    None = 0,
    ContentLocked = 1,
    ContentReadOnly = 2,
    Linked = 4,
    ContentModifiedAfterUpdate = 8,
    FormatLocked = 16,
    FormatReadOnly = 32,
    FormatModifiedAfterUpdate = 64,

    AllCellStates = ContentLocked | ContentReadOnly | Linked | ContentModifiedAfterUpdate | FormatLocked |
                    FormatReadOnly | FormatModifiedAfterUpdate
}
