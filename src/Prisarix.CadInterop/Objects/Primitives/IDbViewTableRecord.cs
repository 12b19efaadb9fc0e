/*
 * Declares the view table record on top of IDbAbstractViewTableRecord. It adds a paper-space flag,
 * category and layer-state strings, the ids of the linked layout, live section and camera, an
 * annotation scale, and DisassociateUcsFromView next to the getter-only IsUcsAssociatedToView.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbViewTableRecord : IDbAbstractViewTableRecord
{
    bool IsPaperSpaceView { get; set; }

    bool IsUcsAssociatedToView { get; }

    /// <summary>
    /// NotNull on these strings and on the scale is an annotation for static analysis only. It is
    /// not checked at run time, so setters should still be given non-null values.
    /// </summary>
    [NotNull]
    string CategoryName { get; set; }

    [NotNull]
    string LayerState { get; set; }

    ObjectId Layout { get; set; }

    bool IsViewAssociatedToViewport { get; set; }

    bool IsCameraPlottable { get; set; }

    ObjectId LiveSection { get; set; }

    ObjectId Camera { get; set; }

    [NotNull]
    IDbAnnotationScale AnnotationScale { get; set; }

    void DisassociateUcsFromView();
}
