/*
 * Copies one cell snapshot onto a live table by issuing one setter call per property that should
 * change, addressed by the caller's row and the snapshot's own column. Apply checks its arguments,
 * then runs in a fixed order: value format, text, layout, text appearance, background, borders,
 * and the enabled flag last. Properties the snapshot leaves null produce no call. Layout, text
 * style, text height and text color are also skipped when they equal the table defaults. The
 * remaining properties are sent whenever they are set.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Objects.Primitives.Table;

/// <summary>
/// Internal helper that walks an <see cref="McTableCellSnapshot"/> and emits the matching
/// cell setter calls on an <see cref="IMcTable"/>.
/// </summary>
internal static class McTableCellApplier
{
  /// <summary>
  /// Applies every property carried on <paramref name="cell"/> to the cell at
  /// (<paramref name="tableRow"/>, <c>cell.Column</c>) on <paramref name="target"/>.
  /// Unset slots and values equal to <paramref name="defaults"/> are skipped so the COM call
  /// path stays minimal.
  /// </summary>
  /// <param name="target">Live <c>IMcTable</c> on which the cell currently resides.</param>
  /// <param name="tableRow">
  /// Absolute row index on <paramref name="target"/>, expressed in the same space as
  /// every <c>IMcTable.Set</c>-style call.
  /// </param>
  /// <param name="cell">Cell snapshot to apply.</param>
  /// <param name="defaults">Table defaults; cell values equal to them are not emitted.</param>
  internal static void Apply([NotNull] IMcTable target, int tableRow, [NotNull] McTableCellSnapshot cell,
                             [NotNull] McTableDefaultsSnapshot defaults)
  {
    // All three arguments are checked before any setter is reached, so a null argument stops the
    // method before target receives a call.
    Guard.ThrowIf.Argument.IsNull(target, nameof(target));
    Guard.ThrowIf.Argument.IsNull(cell, nameof(cell));
    Guard.ThrowIf.Argument.IsNull(defaults, nameof(defaults));

    ApplyValueFormat(target, tableRow, cell);
    // Null and empty text both produce no call, so this path cannot write an empty string into a
    // cell.
    if (!string.IsNullOrEmpty(cell.Text))
      target.SetCellText(tableRow, cell.Column, cell.Text!);
    ApplyLayout(target, tableRow, cell, defaults);
    ApplyTextAppearance(target, tableRow, cell, defaults);
    ApplyBackground(target, tableRow, cell);
    ApplyBorders(target, tableRow, cell);
    // A null Enabled makes no call, leaving the cell's enabled state to whatever the table already
    // has.
    if (cell.Enabled is { } enabled)
      target.SetCellEnabled(tableRow, cell.Column, enabled);
  }

  private static void ApplyValueFormat([NotNull] IMcTable target, int tableRow, [NotNull] McTableCellSnapshot cell)
  {
    // The value format is all-or-nothing. When present, type, precision and trailing-zero display
    // are all sent with no comparison to defaults. When absent, none of them is sent.
    var format = cell.ValueFormat;
    if (format is null)
      return;
    target.SetCellValueType(tableRow, cell.Column, format.Type);
    target.SetCellPrecision(tableRow, cell.Column, format.Precision);
    target.SetCellShowTrailingZeros(tableRow, cell.Column, format.ShowTrailingZeros);
  }

  private static void ApplyLayout([NotNull] IMcTable target, int tableRow, [NotNull] McTableCellSnapshot cell,
                                  [NotNull] McTableDefaultsSnapshot defaults)
  {
    // These four values are not nullable, so they are emitted only when they differ from the table
    // defaults. For example, a cell whose horizontal alignment equals the default produces no
    // horizontal-alignment call.
    if (cell.HorizontalAlignment != defaults.HorizontalAlignment)
      target.SetCellHorizontalAlignment(tableRow, cell.Column, cell.HorizontalAlignment);
    if (cell.VerticalAlignment != defaults.VerticalAlignment)
      target.SetCellVerticalAlignment(tableRow, cell.Column, cell.VerticalAlignment);
    if (cell.HorizontalFit != defaults.HorizontalFit)
      target.SetCellHorizontalFit(tableRow, cell.Column, cell.HorizontalFit);
    if (cell.VerticalFit != defaults.VerticalFit)
      target.SetCellVerticalFit(tableRow, cell.Column, cell.VerticalFit);
  }

  private static void ApplyTextAppearance([NotNull] IMcTable target, int tableRow, [NotNull] McTableCellSnapshot cell,
                                          [NotNull] McTableDefaultsSnapshot defaults)
  {
    // A null or empty style is never sent. The ordinal comparison treats styles differing only in
    // letter case as different, so such a style is emitted.
    if (!string.IsNullOrEmpty(cell.TextStyle) && !string.Equals(cell.TextStyle, defaults.TextStyle, StringComparison.Ordinal))
      target.SetCellTextStyle(tableRow, cell.Column, cell.TextStyle);
    // Text height and text color are always present and are compared with Equals, so only a value
    // that differs from the default produces a call.
    if (!cell.TextHeight.Equals(defaults.TextHeight))
      target.SetCellTextHeight(tableRow, cell.Column, cell.TextHeight);
    if (!cell.TextColor.Equals(defaults.TextColor))
      target.SetCellTextColor(tableRow, cell.Column, cell.TextColor);
    // From here on, each property has no default to compare against: any set value is sent, even
    // if the table already uses it.
    if (cell.TextScale is { } scale)
      target.SetCellTextScale(tableRow, cell.Column, scale);
    if (cell.TextIndent is { } indent)
      target.SetCellTextIndent(tableRow, cell.Column, indent);
    if (cell.TextVerticalIndent is { } vIndent)
      target.SetCellTextVerticalIndent(tableRow, cell.Column, vIndent);
    if (cell.LineSpacing is { } lineSpacing)
      target.SetCellLineSpacing(tableRow, cell.Column, lineSpacing);
    if (cell.TextWeight is { } weight)
      target.SetCellTextWeight(tableRow, cell.Column, weight);
    if (cell.TextAngle is { } angle)
      target.SetCellTextAngle(tableRow, cell.Column, angle);
    if (cell.TextOblique is { } oblique)
      target.SetCellTextOblique(tableRow, cell.Column, oblique);
    if (cell.Effects is { } effects)
      target.SetCellTextEffects(tableRow, cell.Column, effects);
  }

  private static void ApplyBackground([NotNull] IMcTable target, int tableRow, [NotNull] McTableCellSnapshot cell)
  {
    // Background properties are sent whenever they are set, with no comparison to defaults.
    if (cell.FillColor is { } fill)
      target.SetCellFillColor(tableRow, cell.Column, fill);
    if (cell.Wipeout is { } wipeout)
      target.SetCellWipeout(tableRow, cell.Column, wipeout);
    if (cell.PlaceBelow is { } below)
      target.SetCellPlaceBelow(tableRow, cell.Column, below);
  }

  private static void ApplyBorders([NotNull] IMcTable target, int tableRow, [NotNull] McTableCellSnapshot cell)
  {
    // Sides are applied independently in the order left, top, right, bottom. Each side's border
    // object is dereferenced, so it must not be null.
    ApplyBorder(target, tableRow, cell, McTableBorderSide.Left, cell.Left);
    ApplyBorder(target, tableRow, cell, McTableBorderSide.Top, cell.Top);
    ApplyBorder(target, tableRow, cell, McTableBorderSide.Right, cell.Right);
    ApplyBorder(target, tableRow, cell, McTableBorderSide.Bottom, cell.Bottom);
  }

  private static void ApplyBorder([NotNull] IMcTable target, int tableRow, [NotNull] McTableCellSnapshot cell,
                                  McTableBorderSide side, [NotNull] McTableCellBorder border)
  {
    // Weight and color are independent. For example, a border with only a color set produces one
    // color call and no weight call.
    if (border.Weight is { } weight)
      target.SetCellBorder(tableRow, cell.Column, side, weight);
    if (border.Color is { } color)
      target.SetCellBorderColor(tableRow, cell.Column, side, color);
  }
}
