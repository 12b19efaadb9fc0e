/*
 * Declares settable drawing traits: colour, transparency, layer, line type, fill, line weight,
 * line-type scale, thickness and visual style. It also declares SetSelectionMarker, which takes a
 * GsMarker.
 */
namespace Prisarix.CadInterop.Objects.Primitives;

public interface IEditableGiSubEntityTraits
{
    Color Color { get; set; }

    Transparency Transparency { get; set; }

    ObjectId LayerId { get; set; }

    ObjectId LineTypeId { get; set; }

    FillType FillType { get; set; }

    LineWeight LineWeight { get; set; }

    double LineTypeScale { get; set; }

    double Thickness { get; set; }

    ObjectId VisualStyleId { get; set; }
    
    void SetSelectionMarker(GsMarker gsMarker);
}
