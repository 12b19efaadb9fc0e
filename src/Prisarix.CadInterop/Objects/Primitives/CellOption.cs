/*
 * Cell option flags; None is zero and InheritFormat is the only bit.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
[Flags]
public enum CellOption
{
    None = 0,
    InheritFormat = 1
}
