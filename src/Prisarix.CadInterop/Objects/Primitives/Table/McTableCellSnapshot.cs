using JetBrains.Annotations;
namespace Prisarix.CadInterop.Objects.Primitives.Table;

/// <summary>
/// Immutable point-in-time description of a single table cell.
/// </summary>
/// <param name="Row"> Zero-based row index. </param>
/// <param name="Column"> Zero-based column index. </param>
/// <param name="Text"> Cell text as exposed by AutoCAD. </param>
/// <param name="HorizontalAlignment"> Horizontal text alignment. </param>
/// <param name="VerticalAlignment"> Vertical text alignment. </param>
/// <param name="HorizontalFit"> Horizontal fit mode used by AutoCAD content layout. </param>
/// <param name="VerticalFit"> Vertical fit mode used by AutoCAD content layout. </param>
/// <param name="TextStyle"> Effective text style name. </param>
/// <param name="TextHeight"> Effective text height. </param>
/// <param name="TextColor"> Effective text color. </param>
/// <param name="Left"> Left border state. </param>
/// <param name="Top"> Top border state. </param>
/// <param name="Right"> Right border state. </param>
/// <param name="Bottom"> Bottom border state. </param>
/// <param name="TextScale"> Optional non-standard text scale. </param>
/// <param name="TextIndent"> Optional horizontal text indent. </param>
/// <param name="TextVerticalIndent"> Optional vertical text indent. </param>
/// <param name="LineSpacing"> Optional cell line spacing multiplier. </param>
/// <param name="TextWeight"> Optional text weight. </param>
/// <param name="TextAngle"> Optional text angle in radians. </param>
/// <param name="TextOblique"> Optional text oblique angle in radians. </param>
/// <param name="Effects"> Optional text flow metadata. </param>
/// <param name="FillColor"> Optional fill color. </param>
/// <param name="Wipeout"> Optional wipeout flag. </param>
/// <param name="PlaceBelow"> Optional below placement flag. </param>
/// <param name="Enabled"> Optional enabled flag. </param>
/// <param name="ValueFormat"> Optional value format metadata. </param>
[PublicAPI]
public sealed record McTableCellSnapshot(int Row,
                                         int Column,
                                         string Text,
                                         McTableHorizontalAlignment HorizontalAlignment,
                                         McTableVerticalAlignment VerticalAlignment,
                                         McTableHorizontalFit HorizontalFit,
                                         McTableVerticalFit VerticalFit,
                                         [NotNull] string TextStyle,
                                         double TextHeight,
                                         Color TextColor,
                                         [NotNull] McTableCellBorder Left,
                                         [NotNull] McTableCellBorder Top,
                                         [NotNull] McTableCellBorder Right,
                                         [NotNull] McTableCellBorder Bottom,
                                         double? TextScale,
                                         double? TextIndent,
                                         double? TextVerticalIndent,
                                         double? LineSpacing,
                                         int? TextWeight,
                                         double? TextAngle,
                                         double? TextOblique,
                                         McTableTextEffects? Effects,
                                         Color? FillColor,
                                         bool? Wipeout,
                                         bool? PlaceBelow,
                                         bool? Enabled,
                                         [CanBeNull] McTableCellValueFormat ValueFormat)
{
   /// <summary>
   /// Gets optional cell value format.
   /// </summary>
   [CanBeNull]
   public McTableCellValueFormat ValueFormat { get; init; } = ValueFormat;
}
