/*
 * Data link options with explicit values from 0 to 4, declared without the Flags attribute.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public enum DataLinkOption
{
    OptionNone = 0,
    OptionAnonymous = 1,
    OptionPersistCache = 2,
    OptionDisableInLongTransaction = 3,
    HasCustomData = 4
}
