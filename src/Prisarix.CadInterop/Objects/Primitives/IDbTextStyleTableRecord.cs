/*
 * A symbol table record with two non-null font file names, text size, x scale and obliquing angle,
 * plus a font read and written as five separate values.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbTextStyleTableRecord : IDbSymbolTableRecord
{
    [NotNull]
    string FileName { get; set; }

    [NotNull]
    string BigFontFileName { get; set; }

    double TextSize { get; set; }

    double XScale { get; set; }

    double ObliquingAngle { get; set; }

    /// <summary>
    /// Gives the five font values through out parameters, in the same order SetFont takes them.
    /// </summary>
    void Font(out string typeface, out bool bold, out bool italic, out int charset, out int pitchAndFamily);

    void SetFont([NotNull] string typeface, bool bold, bool italic, int charset, int pitchAndFamily);
}

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbTextStyleTableRecordInternal : IDbTextStyleTableRecord, ICadDbObjectInternal
{
}
