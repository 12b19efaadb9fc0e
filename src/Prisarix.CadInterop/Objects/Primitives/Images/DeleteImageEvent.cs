/*
 * No member is zero, so default(DeleteImageEvent) matches neither named value.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Images;

[PublicAPI]
public enum DeleteImageEvent
{
    Unload = 1,
    Erase = 2,
}
