using JetBrains.Annotations;

namespace Prisarix.CadInterop.Services;

/// <summary>
///     Options of a text (key word) prompt
/// </summary>
[Flags]
[PublicAPI]
public enum TextInputOptions
{
    None = 0
}
