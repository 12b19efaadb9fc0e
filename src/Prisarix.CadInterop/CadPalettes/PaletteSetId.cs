/*
 * Identifies a palette set by a random Guid drawn when the instance is built. Only this assembly
 * can build one. Two instances are equal only when they share that Guid, and the hash code and the
 * text form also come from it.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CadPalettes;

[PublicAPI]
public sealed class PaletteSetId : IEquatable<PaletteSetId>
{
    private readonly Guid _id = Guid.NewGuid();

    internal PaletteSetId()
    {
    }

    public bool Equals(PaletteSetId? other)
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

        return obj is PaletteSetId paletteSetId && Equals(paletteSetId);
    }

    public override int GetHashCode() => _id.GetHashCode();

    public override string ToString() => _id.ToString();
}
