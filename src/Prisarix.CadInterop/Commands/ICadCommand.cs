/*
 * Describes a command by three non-null strings: its group, its name and its description.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Commands;

[PublicAPI]
public interface ICadCommand
{
    [NotNull] string Group { get; }

    [NotNull] string Name { get; }

    [NotNull] string Description { get; }
}
