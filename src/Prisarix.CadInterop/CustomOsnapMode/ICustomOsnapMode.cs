/*
 * Describes one custom object snap mode: its name, its tooltip text, the ICustomOsnapInfo that
 * yields its points and the IGlyph drawn for it, all marked never null.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CustomOsnapMode;

[PublicAPI]
public interface ICustomOsnapMode
{
    [NotNull]
    string Name { get; }

    [NotNull]
    string Tooltip { get; }

    [NotNull]
    ICustomOsnapInfo CustomOsnapInfo { get; }

    [NotNull]
    IGlyph Glyph { get; }
}
