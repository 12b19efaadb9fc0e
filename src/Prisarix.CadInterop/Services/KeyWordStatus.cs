using JetBrains.Annotations;

namespace Prisarix.CadInterop.Services;

/// <summary>
///     Result of a key word prompt
/// </summary>
[PublicAPI]
public enum KeyWordStatus
{
    Ok,
    Cancel,
    None
}
