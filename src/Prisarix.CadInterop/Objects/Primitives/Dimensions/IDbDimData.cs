/*
 * Per-dimension editing data: the dimension, its owner, a bit-flag word, a set of boolean
 * switches, an opaque native-sized AppData value and two callbacks. Both delegate types declared
 * below take this data and the entity, plus either a numeric value or a custom string, together
 * with an offset, and return a vector.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Dimensions
{
    [PublicAPI]
    public interface IDbDimData
    {
        [NotNull]
        IDbDimension Dimension { get; set; }

        ObjectId OwnerId { get; set; }

        uint BitFlags { get; set; }

        bool IsDimFocal { get; set; }

        bool IsDimEditable { get; set; }

        bool IsDimInvisible { get; set; }

        bool IsDimHideIfValueIsZero { get; set; }

        /// <summary>
        /// nint matches the process pointer size, so this value is 32 or 64 bits wide depending on
        /// the platform.
        /// </summary>
        nint AppData { get; set; }

        [NotNull]
        DimDataSetValueDelegate DimValueFunc { get; set; }

        [NotNull]
        DimDataSetCustomStringDelegate CustomStringFunc { get; set; }

        bool IsDimResultantLength { get; set; }

        bool IsDimDeltaLength { get; set; }

        bool IsDimResultantAngle { get; set; }

        bool IsDimDeltaAngle { get; set; }

        bool IsDimRadius { get; set; }

        bool IsCustomDimValue { get; set; }

        bool IsConstrained { get; set; }

        bool IsCustomString { get; set; }
    }
    
    [PublicAPI]
    public delegate CadVector3D DimDataSetValueDelegate([NotNull] IDbDimData dimData,[NotNull] ICadDbEntity entity, double value, CadVector3D offset);

    [PublicAPI]
    public delegate CadVector3D DimDataSetCustomStringDelegate([NotNull] IDbDimData dimData,[NotNull] ICadDbEntity entity, string customString, CadVector3D offset);
}
