/*
 * An opaque database identity that gets a fresh random Guid when it is created. Equality, the hash
 * code and the string form all use that Guid, so they agree with each other.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public sealed class CadDatabaseId : IEquatable<CadDatabaseId>
{
    private readonly Guid _id = Guid.NewGuid();

    /// <summary>
    /// Internal, so only this assembly creates ids; each new instance gets its own new Guid.
    /// </summary>
    internal CadDatabaseId()
    {
    }

    public bool Equals(CadDatabaseId other)
    {
        // There is no == overload, so this is a reference null check. A null argument compares
        // unequal.
        if (other == null)
        {
            return false;
        }
        return ReferenceEquals(this, other) || _id.Equals(other._id);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        return ReferenceEquals(this, obj) || (obj is CadDatabaseId other && Equals(other));
    }

    public override int GetHashCode()
    {
        return _id.GetHashCode();
    }

    public override string ToString()
    {
        return _id.ToString();
    }
}
