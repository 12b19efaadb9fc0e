/*
 * Opaque palette identity backed by a random GUID drawn at construction. Only this assembly can
 * create one, and two ids are equal exactly when their GUIDs match.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CadPalettes;

[PublicAPI]
public sealed class PaletteId : IEquatable<PaletteId>
{
    /// <summary>
    /// Drawn once per instance, so in practice each new PaletteId differs from every other.
    /// </summary>
    private readonly Guid _id = Guid.NewGuid();

    internal PaletteId()
    {
    }

    public bool Equals(PaletteId? other)
    {
        if (other == null)
        {
            return false;
        }

        return ReferenceEquals(this, other) || _id.Equals(other._id);
    }

    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is PaletteId paletteId && Equals(paletteId);
    }

    public override int GetHashCode() => _id.GetHashCode();

    public override string ToString() => _id.ToString();
}
