using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

/// <summary>
/// Comments and TextAt are NotNull both ways, so the setters and SetTextAt take a string, never
/// null. Every per-element property (dash length, shape style, number, offset, scale, rotation,
/// flags, text) is addressed by the same int index.
/// </summary>
[PublicAPI]
public interface IDbLineTypeTableRecord : IDbSymbolTableRecord
{
    /// <summary>
    /// Gets or sets the comments string for this linetype.
    /// </summary>
    [NotNull]
    string Comments { get; set; }

    /// <summary>
    /// Gets the pattern length for this linetype.
    /// </summary>
    double PatternLength { get; set; }

    /// <summary>
    /// Gets or sets the number of dashes for this linetype.
    /// </summary>
    int NumDashes { get; set; }

    /// <summary>
    /// Gets the dash length at a specified index for this linetype.
    /// </summary>
    double DashLengthAt(int index);

    /// <summary>
    /// Sets the dash length at a specified index for this linetype.
    /// </summary>
    void SetDashLengthAt(int index, double value);

    /// <summary>
    /// Gets the shape style (as a shape file) at a specified shape index
    /// for this linetype.
    /// </summary>
    ObjectId ShapeStyleAt(int index);

    /// <summary>
    /// Sets the shape style (as a shape file) at a specified shape index
    /// for this linetype.
    /// </summary>
    void SetShapeStyleAt(int index, ObjectId id);

    /// <summary>
    /// Gets the shape number at a specified shape index for this linetype.
    /// </summary>
    int ShapeNumberAt(int index);

    /// <summary>
    /// Sets the shape number at a specified shape index for this linetype.
    /// </summary>
    void SetShapeNumberAt(int index, int shapeNumber);

    /// <summary>
    /// Gets the shape offset at a specified shape index for this linetype.
    /// </summary>
    CadVector2D ShapeOffsetAt(int index);

    /// <summary>
    /// Sets the shape offset at a specified shape index for this linetype.
    /// </summary>
    void SetShapeOffsetAt(int index, CadVector2D offset);

    /// <summary>
    /// Gets the shape scale at a specified shape index for this linetype.
    /// </summary>
    double ShapeScaleAt(int index);

    /// <summary>
    /// Sets the shape scale at a specified shape index for this linetype.
    /// </summary>
    void SetShapeScaleAt(int index, double scale);

    /// <summary>
    /// Gets the scale to fit flag for this linetype.
    /// </summary>
    bool IsScaledToFit();

    /// <summary>
    /// Sets the scale to fit flag for this linetype.
    /// </summary>
    void SetIsScaledToFit(bool scaledToFit);

    /// <summary>
    /// Gets the is UCS oriented flag at a specified shape index
    /// for this linetype.
    /// </summary>
    bool ShapeIsUcsOrientedAt(int index);

    /// <summary>
    /// Sets the is UCS oriented flag at a specified shape index
    /// for this linetype.
    /// </summary>
    void SetShapeIsUcsOrientedAt(int index, bool isUcsOriented);

    /// <summary>
    /// Gets the is upright flag at a specified shape index
    /// for this linetype.
    /// </summary>
    bool ShapeIsUprightAt(int index);

    /// <summary>
    /// Sets the is upright flag at a specified shape index
    /// for this linetype.
    /// </summary>
    void SetShapeIsUprightAt(int index, bool isUpright);

    /// <summary>
    /// Gets the shape rotation value at a specified shape index for this linetype.
    /// Rotation is in radians.
    /// </summary>
    double ShapeRotationAt(int index);

    /// <summary>
    /// Sets the shape rotation value at a specified shape index for this linetype.
    /// Rotation is in radians.
    /// </summary>
    void SetShapeRotationAt(int index, double rotation);

    /// <summary>
    /// Gets the text for the specified text index for this linetype.
    /// </summary>
    [NotNull]
    string TextAt(int index);

    /// <summary>
    /// Sets the text for the specified text index for this linetype.
    /// </summary>
    void SetTextAt(int index, [NotNull] string text);

    /// <summary>
    /// Annotated NotNull, so callers need no null check on the returned drawable.
    /// </summary>
    [NotNull]
    IGiDrawable Drawable();
}
