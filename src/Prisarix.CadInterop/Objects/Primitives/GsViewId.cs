/*
 * Identifies a graphics view by an integer window id and an IntPtr view object value, with value
 * equality over both fields.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public struct GsViewId
    {
        public GsViewId(int windowId, IntPtr viewObjectId)
        {
            WindowId = windowId;
            ViewObjectId = viewObjectId;
        }

        public int WindowId { get; }
        
        public IntPtr ViewObjectId { get; }

        public static bool operator ==(GsViewId first, GsViewId second) => first.Equals(second);

        public static bool operator !=(GsViewId first, GsViewId second) => !first.Equals(second);

        public bool Equals(GsViewId other) 
            => WindowId == other.WindowId && ViewObjectId.Equals(other.ViewObjectId);

        public override string ToString() => $"{{{WindowId} - {ViewObjectId}}}";

        public override bool Equals(object obj)
        {
            if (obj == null) 
                return false;

            return obj is GsViewId id && Equals(id);
        }

        /// <summary>
        /// unchecked lets WindowId * 397 wrap on overflow instead of throwing. Multiplication binds
        /// before XOR, so a WindowId of 2 gives 794 XOR the pointer's hash. Equal ids give equal
        /// hashes because both fields feed the result.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return WindowId * 397 ^ ViewObjectId.GetHashCode();
            }
        }
    }
}
