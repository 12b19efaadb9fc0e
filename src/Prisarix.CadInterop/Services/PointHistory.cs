using JetBrains.Annotations;

namespace Prisarix.CadInterop.Services;

/// <summary>
///     Origin of an input point
/// </summary>
[Flags]
[PublicAPI]
public enum PointHistory
{
    Gripped = 0x8,

    Osnapped = 0x80
}
