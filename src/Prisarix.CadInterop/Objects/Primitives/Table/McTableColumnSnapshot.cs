using JetBrains.Annotations;
namespace Prisarix.CadInterop.Objects.Primitives.Table;

/// <summary>
/// Immutable column snapshot exposed by <see cref="McTableSnapshot" />.
/// </summary>
/// <param name="Width"> Column width. </param>
/// <param name="Hidden"> Hidden flag. </param>
[PublicAPI]
public sealed record McTableColumnSnapshot(double Width,
                                           bool Hidden);
