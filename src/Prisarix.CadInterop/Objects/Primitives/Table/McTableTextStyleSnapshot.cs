using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Objects.Primitives.Table;

/// <summary>
/// Immutable named payload for a single text style as used by a runtime <see cref="IMcTable"/>.
/// Name is the symbol-table key used to resolve a runtime <see cref="ObjectId"/>; the remainder
/// captures font and metrics of styles referenced by defaults and cells.
/// </summary>
/// <param name="Name">Symbol-table name (non-null).</param>
/// <param name="FileName">Primary font file name (non-null; may be empty).</param>
/// <param name="BigFontFileName">Big-font file name (non-null; may be empty).</param>
/// <param name="TextSize">Nominal text size in drawing units.</param>
/// <param name="XScale">Horizontal scale factor.</param>
/// <param name="ObliquingAngle">Oblique angle in radians.</param>
/// <param name="Typeface">Registered typeface name; empty when using <paramref name="FileName"/> only.</param>
/// <param name="Bold">Whether bold is active.</param>
/// <param name="Italic">Whether italic is active.</param>
/// <param name="Charset">Logical font charset.</param>
/// <param name="PitchAndFamily">Pitch-and-family bits.</param>
[PublicAPI]
public sealed record McTableTextStyleSnapshot(
    [NotNull] string Name,
    [NotNull] string FileName,
    [NotNull] string BigFontFileName,
    double TextSize,
    double XScale,
    double ObliquingAngle,
    [NotNull] string Typeface,
    bool Bold,
    bool Italic,
    int Charset,
    int PitchAndFamily);
