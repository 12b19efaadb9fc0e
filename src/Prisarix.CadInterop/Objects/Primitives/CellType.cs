/*
 * Cell kinds numbered 0 to 3; Unknown is zero and so is the default.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public enum CellType
{
    Unknown,
    Text,
    Block,
    MultipleContent
}
