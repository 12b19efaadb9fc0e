/*
 * Wraps a native pointer as an object identifier, taking equality, hashing and text form from that
 * pointer; a zero pointer marks the null id.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public struct ObjectId : IEquatable<ObjectId>
    {
        /// <summary>
        /// The constructor is internal, so outside code gets ids only from this assembly, from Null
        /// or from default, and default also holds a zero pointer and so equals Null.
        /// </summary>
        internal ObjectId(IntPtr id)
        {
            Id = id;
        }

        internal IntPtr Id { get; }

        public bool IsNull => Id == IntPtr.Zero;
        public override string ToString()
        {
            return Id.ToString();
        }
        public bool Equals(ObjectId other)
        {
            return Id.Equals(other.Id);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            return obj is ObjectId i && Equals(i);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public static ObjectId Null = new ObjectId(IntPtr.Zero);
    }
}
