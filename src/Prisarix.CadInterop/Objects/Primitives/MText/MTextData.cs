/*
 * Settings for creating multiline text. Text and text style are fixed and checked at construction.
 * The rest are settable, with defaults of height 10, origin location, Z-axis normal, X-axis
 * direction and bottom-left attachment. Width, Height and BackgroundScaleFactor stay null unless
 * assigned.
 */
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Objects.Primitives.MText;

[PublicAPI]
public sealed class MTextData
{
    public double TextHeight { get; set; } = 10d;
    public CadPoint3D Location { get; set; } = CadPoint3D.Zero;
    public CadVector3D Normal { get; set; } = CadVector3D.ZAxis;
    public CadVector3D Direction { get; set; } = CadVector3D.XAxis;
    public AttachmentPoint AttachmentPoint { get; set; } = AttachmentPoint.BottomLeft;

    public MTextData([NotNull] string text, ObjectId textStyleId)
    {
        ThrowIf.Argument.IsNull(text);
        // A null style id fails the precondition instead of being stored.
        ThrowIf.Precondition.Failed(!textStyleId.IsNull, $"!{nameof(textStyleId)}.IsNull");

        Text = text;
        TextStyleId = textStyleId;
    }

    [NotNull]
    public string Text { get; }

    public ObjectId TextStyleId { get; }

    public double? Width { get; set; }
    public double? Height { get; set; }
    public double? BackgroundScaleFactor { get; set; }
    public bool BackgroundFill { get; set; }
}
