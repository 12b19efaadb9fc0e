/*
 * Contexts for getting a data link's source, numbered 0 to 4; Unknown is the zero default.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public enum DataLinkGetSourceContext
{
    Unknown,
    Etransmit,
    XrefManager,
    FileWatcher,
    Other
}
