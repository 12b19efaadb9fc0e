/*
 * Base contract for most dimension interfaces in this namespace, built on ICadDbEntity. It covers
 * text placement, rotation and line spacing, the dimension style and block references, the
 * measured value, inspection labels, and constraint flags. It also has methods that rebuild the
 * block, format a measurement and move fields between the dimension and an MText.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives.Entries;
using Prisarix.CadInterop.Objects.Primitives.MText;

namespace Prisarix.CadInterop.Objects.Primitives.Dimensions
{
    [PublicAPI]
    public interface IDbDimension : ICadDbEntity
    {
        CadPoint3D TextPosition { get; set; }

        bool IsUsingDefaultTextPosition { get; }

        CadVector3D Normal { get; set; }

        double Elevation { get; set; }

        [NotNull]
        string DimensionText { get; set; }

        double TextRotation { get; set; }

        ObjectId DimensionStyle { get; set; }

        AttachmentPoint TextAttachment { get; set; }

        LineSpacingStyle TextLineSpacingStyle { get; set; }

        double TextLineSpacingFactor { get; set; }

        double HorizontalRotation { get; set; }

        ObjectId DimBlockId { get; set; }

        CadPoint3D DimBlockPosition { get; set; }

        double Measurement { get; }

        bool IsDynamicDimension { get; set; }

        bool ArrowFirstIsFlipped { get; set; }

        bool ArrowSecondIsFlipped { get; set; }

        bool Inspection { get; set; }

        int InspectionFrame { get; set; }

        [NotNull]
        string InspectionLabel { get; set; }

        [NotNull]
        string InspectionRate { get; set; }

        bool IsConstraintDynamic { get; set; }

        bool ShouldParticipateInOpm { get; set; }

        void UseSetTextPosition();

        void UseDefaultTextPosition();

        CadPlane GetPlane(Planarity planarity);

        ObjectId GetDimstyleDataId();

        /// <summary>
        /// The result is marked must-use, and the entry type is limited to classes that implement
        /// IDbDimStyleTableRecord.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        CadDbEntryBase<T> NewEntry<T>() where T : class, IDbDimStyleTableRecord;

        void SetDimstyleData(ObjectId newDataId);

        /// <summary>
        /// forceUpdate defaults to true.
        /// </summary>
        void RecomputeDimBlock(bool forceUpdate = true);

        void GenerateLayout();

        /// <summary>
        /// The formatted text comes back through the out parameter, not as a return value.
        /// </summary>
        void FormatMeasurement([NotNull] out string textContentBuffer, double measurement, [NotNull] string dimensionText);

        void RemoveTextField();

        void FieldToMText([NotNull] IDbMText dimMText);

        void FieldFromMText([NotNull] IDbMText dimMText);

        CadMatrix3D BlockTransform();

        bool IsConstraintObject();

        /// <summary>
        /// This overload also reports, through out flags, whether the constraint has an expression
        /// and whether it is a reference constraint.
        /// </summary>
        bool IsConstraintObject(out bool hasExpression, out bool isReferenceConstraint);
    }
}
