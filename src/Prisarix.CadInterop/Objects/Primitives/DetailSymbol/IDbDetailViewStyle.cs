/*
 * Detail view style settings, plus the IdentifierPlacement and ModelEdge enums they use.
 * Properties fall into groups for the identifier, the arrows, the boundary line, the connection
 * line, the view label and the border line. Most groups hold a color, a weight or size, and a
 * style or line-type ObjectId. The view label pattern can carry an IDbField, which is read and
 * written through a pair of methods rather than through a property.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives.Field;
using Prisarix.CadInterop.Objects.Primitives.ModelDocViewStyle;
using Prisarix.CadInterop.Objects.Primitives.MText;

namespace Prisarix.CadInterop.Objects.Primitives.DetailSymbol
{
    [PublicAPI]
    public enum IdentifierPlacement
    {
        OutsideBoundary = 0,

        OutsideBoundaryWithLeader = 1,

        OnBoundary = 2,

        OnBoundaryWithLeader = 3
    }

    [PublicAPI]
    public enum ModelEdge
    {
        Smooth = 0,

        SmoothWithBorder = 1,

        SmoothWithConnectionLine = 2,

        Jagged = 3
    }

    [PublicAPI]
    public interface IDbDetailViewStyle : IDbModelDocViewStyle
    {
        ObjectId IdentifierStyleId { get; set; }

        Color IdentifierColor { get; set; }

        double IdentifierHeight { get; set; }

        double IdentifierOffset { get; set; }

        IdentifierPlacement IdentifierPlacement { get; set; }

        ObjectId ArrowSymbolId { get; set; }

        Color ArrowSymbolColor { get; set; }

        double ArrowSymbolSize { get; set; }

        bool ShowArrows { get; set; }

        LineWeight BoundaryLineWeight { get; set; }

        Color BoundaryLineColor { get; set; }

        ObjectId BoundaryLineTypeId { get; set; }

        LineWeight ConnectionLineWeight { get; set; }

        Color ConnectionLineColor { get; set; }

        ObjectId ConnectionLineTypeId { get; set; }

        ObjectId ViewLabelTextStyleId { get; set; }

        Color ViewLabelTextColor { get; set; }

        double ViewLabelTextHeight { get; set; }

        double ViewLabelOffset { get; set; }

        AttachmentPoint ViewLabelAttachment { get; set; }

        TextAlignment ViewLabelAlignment { get; set; }

        /// <summary>
        /// Read-only. To change the pattern, or to get its attached field as well, use the
        /// GetViewLabelPattern and SetViewLabelPattern methods.
        /// </summary>
        [NotNull]
        string ViewLabelPattern { get; }

        /// <summary>
        /// The out field may come back null when no field is attached to the pattern.
        /// </summary>
        [NotNull]
        string GetViewLabelPattern([CanBeNull] out IDbField? field);

        /// <summary>
        /// field defaults to null, so a pattern can be set without any field.
        /// </summary>
        void SetViewLabelPattern([NotNull] string pattern, [CanBeNull] IDbField? field = null);

        bool ShowViewLabel { get; set; }

        ModelEdge ModelEdge { get; set; }

        LineWeight BorderLineWeight { get; set; }

        Color BorderLineColor { get; set; }

        ObjectId BorderLineTypeId { get; set; }
    }
}
