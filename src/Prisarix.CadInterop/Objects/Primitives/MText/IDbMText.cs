/*
 * Declares a multiline text entity: placement and orientation, style and height, contents, line
 * spacing, background fill, fields and columns. Measured values such as Ascent, ActualWidth,
 * ActualHeight and BoundingPoints are read-only. Field methods link named properties to IDbField
 * objects by ObjectId, and IDbMTextInternal joins this contract with ICadDbObjectInternal without
 * adding members.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives.Field;

namespace Prisarix.CadInterop.Objects.Primitives.MText;

[PublicAPI]
public interface IDbMText : ICadDbEntity
{
    CadPoint3D Location { get; set; }
    CadVector3D Normal { get; set; }
    CadVector3D Direction { get; set; }
    double Rotation { get; set; }
    double Width { get; set; }
    double Ascent { get; }
    double Descent { get; }
    ObjectId TextStyle { get; set; }
    double TextHeight { get; set; }
    AttachmentPoint Attachment { get; set; }
    FlowDirection FlowDirection { get; set; }
    [NotNull]
    string Contents { get; set; }
    double ActualWidth { get; }
    double ActualHeight { get; }

    [NotNull]
    CadPoint3D[] BoundingPoints { get; }

    void SetAttachmentMovingLocation(AttachmentPoint attachmentPoint);
    /// <summary>
    /// Unlike the Contents setter, this way of setting content returns an int.
    /// </summary>
    int SetContentsRtf([NotNull] string content);

    LineSpacingStyle LineSpacingStyle { get; set; }
    double LineSpacingFactor { get; set; }
    bool BackgroundFillOn { get; set; }
    Color BackgroundFillColor { get; set; }
    double BackgroundScaleFactor { get; set; }
    bool UseBackgroundColorOn { get; set; }

    /// <summary>
    /// The drawing context is optional and defaults to null; fragments go to the supplied delegate.
    /// </summary>
    void ExplodeFragments([NotNull] DbMTextFragmentEnumerator fragmentEnumerator,
        [CanBeNull] IGiWorldDraw ctxt = null);

    ObjectId SetField([NotNull] string pszPropName, [NotNull] IDbField field);
    void RemoveField(ObjectId fieldId);
    /// <summary>
    /// The two RemoveField overloads differ: removal by field id returns nothing, while removal by
    /// property name returns an ObjectId.
    /// </summary>
    ObjectId RemoveField([NotNull] string pszPropName);
    void ConvertFieldToText();

    ColumnType ColumnType { get; set; }
    bool ColumnAutoHeight { get; set; }
    int ColumnCount { get; set; }
    double ColumnWidth { get; set; }
    double ColumnGutterWidth { get; set; }
    bool ColumnFlowReversed { get; set; }

    /// <summary>
    /// Columns can be set through the individual properties or in one call. Only the static form
    /// takes a count, and only the dynamic form takes an autoHeight flag.
    /// </summary>
    void SetDynamicColumns(double width, double gutter, bool autoHeight);
    void SetStaticColumns(double width, double gutter, int count);
    /// <summary>
    /// Column heights are read and written per column index.
    /// </summary>
    double GetColumnHeight(int column);
    void SetColumnHeight(int column, double height);
    /// <summary>
    /// Returns the plane and its Planarity together through out parameters.
    /// </summary>
    void GetPlane(out CadPlane plane, out Planarity type);
}

/// <summary>
/// Adds no members; internal callers reach IDbMText and ICadDbObjectInternal through this one type.
/// </summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbMTextInternal : IDbMText, ICadDbObjectInternal
{
}
