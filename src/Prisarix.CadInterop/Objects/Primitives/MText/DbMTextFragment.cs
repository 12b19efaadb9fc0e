/*
 * Read-only carrier for one formatted run of multiline text. The constructor rejects null point
 * arrays and null font or text strings, then copies every argument into a matching get-only
 * property. Empty strings and empty arrays are accepted. The three point arrays are kept as
 * references, so the caller and this object share them. The uint flags are stored unchanged, with
 * no range check.
 */
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Objects.Primitives.MText;

[PublicAPI]
public sealed class DbMTextFragment
{
    public DbMTextFragment(
        Color color,
        CadPoint2D extents,
        CadPoint3D location,
        [NotNull] CadPoint3D[] overPoints,
        [NotNull] CadPoint3D[] underPoints,
        [NotNull] CadPoint3D[] strikePoints,
        CadVector3D direction,
        CadVector3D normal,
        [NotNull] string bigfont,
        [NotNull] string font,
        [NotNull] string fontname,
        [NotNull] string text,
        bool bold,
        bool italic,
        double capsHeight,
        double obliqueAngle,
        double trackingFactor,
        double widthFactor,
        uint overlined,
        uint stackBottom,
        uint stackTop,
        uint underlined,
        uint strikethrough)
    {
        // Only reference-typed arguments are checked; colour, points, vectors and numbers pass
        // through without validation.
        ThrowIf.Argument.IsNull(overPoints);
        ThrowIf.Argument.IsNull(underPoints);
        ThrowIf.Argument.IsNull(strikePoints);
        ThrowIf.Argument.IsNull(bigfont);
        ThrowIf.Argument.IsNull(font);
        ThrowIf.Argument.IsNull(fontname);
        ThrowIf.Argument.IsNull(text);

        Color = color;
        Extents = extents;
        Location = location;
        OverPoints = overPoints;
        UnderPoints = underPoints;
        StrikePoints = strikePoints;
        Direction = direction;
        Normal = normal;
        Bigfont = bigfont;
        Font = font;
        Fontname = fontname;
        Text = text;
        Bold = bold;
        Italic = italic;
        CapsHeight = capsHeight;
        ObliqueAngle = obliqueAngle;
        TrackingFactor = trackingFactor;
        WidthFactor = widthFactor;
        Overlined = overlined;
        StackBottom = stackBottom;
        StackTop = stackTop;
        Underlined = underlined;
        Strikethrough = strikethrough;
    }

    public Color Color { get; }
    public CadPoint2D Extents { get; }
    public CadPoint3D Location { get; }
    [NotNull]
    public CadPoint3D[] OverPoints { get; }
    [NotNull]
    public CadPoint3D[] UnderPoints { get; }
    [NotNull]
    public CadPoint3D[] StrikePoints { get; }
    public CadVector3D Direction { get; }
    public CadVector3D Normal { get; }
    [NotNull]
    public string Bigfont { get; }
    [NotNull]
    public string Font { get; }
    [NotNull]
    public string Fontname { get; }
    [NotNull]
    public string Text { get; }
    public bool Bold { get; }
    public bool Italic { get; }
    public double CapsHeight { get; }
    public double ObliqueAngle { get; }
    public double TrackingFactor { get; }
    public double WidthFactor { get; }
    public uint Overlined { get; }
    public uint StackBottom { get; }
    public uint StackTop { get; }
    public uint Underlined { get; }
    public uint Strikethrough { get; }
}
