namespace Prisarix.CadInterop.Objects.Primitives;

using JetBrains.Annotations;

/// <summary>
/// Name is NotNull for both get and set, so never assign null. ShapeNumber is a short, so values
/// above 32767 cannot be set through this interface.
/// </summary>
[PublicAPI]
public interface IDbShape : ICadDbEntity
{
    /// <summary>
    /// Gets or sets the position of this shape.
    /// </summary>
    CadPoint3D Position { get; set; }

    /// <summary>
    /// Gets or sets the size of this shape.
    /// </summary>
    double Size { get; set; }

    /// <summary>
    /// Gets or sets the name of this shape.
    /// </summary>
    [NotNull]
    string Name { get; set; }

    /// <summary>
    /// Gets or sets the rotation of this shape.
    /// </summary>
    double Rotation { get; set; }

    /// <summary>
    /// Gets or ses the width factor of this shape.
    /// </summary>
    double WidthFactor { get; set; }

    /// <summary>
    /// Gets or ses the oblique of this shape.
    /// </summary>
    double Oblique { get; set; }

    /// <summary>
    /// Gets or ses the thickness of this shape.
    /// </summary>
    double Thickness { get; set; }

    /// <summary>
    /// Gets or ses the normal of this shape.
    /// </summary>
    CadVector3D Normal { get; set; }

    /// <summary>
    /// Gets or ses the shape number in this shape file.
    /// </summary>
    short ShapeNumber { get; set; }

    ObjectId StyleId { get; set; }
}
