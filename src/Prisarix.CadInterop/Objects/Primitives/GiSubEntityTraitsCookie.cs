/*
 * Scopes changes to drawing sub-entity traits. The constructor snapshots nine trait values from
 * the editable traits, the Set methods write new values straight through, and Dispose writes the
 * snapshot back. As a ref struct it lives only on the stack, and its public Dispose lets a using
 * statement call it. Cookies must be disposed in reverse order of creation. For example, take an
 * outer cookie that snapshots A, then trait B is set, an inner cookie snapshots B, and trait C is
 * set. If the outer cookie is disposed first, the traits return to A, and disposing the inner
 * cookie afterwards leaves B in place.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Services;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public readonly ref struct GiSubEntityTraitsCookie
    {
        [NotNull]
        private readonly IEditableGiSubEntityTraits _editableGiSubEntityTraits;
        /// <summary>
        /// The snapshot is taken once in the constructor; as readonly fields these values never
        /// change afterwards, so Dispose always restores exactly them.
        /// </summary>
        private readonly Color _defaultColor;
        private readonly Transparency _defaultTransparency;
        private readonly ObjectId _defaultLayerId;
        private readonly ObjectId _defaultLineTypeId;
        private readonly FillType _defaultFillType;
        private readonly LineWeight _defaultLineWeight;
        private readonly double _defaultLineTypeScale;
        private readonly double _defaultThickness;
        private readonly ObjectId _defaultVisualStyleId;

        public GiSubEntityTraitsCookie([NotNull] IEditableGiSubEntityTraits editableGiSubEntityTraits)
        {
            ThrowIf.Argument.IsNull(editableGiSubEntityTraits, nameof (editableGiSubEntityTraits));
            
            _editableGiSubEntityTraits = editableGiSubEntityTraits;
            _defaultColor = editableGiSubEntityTraits.Color;
            _defaultTransparency = editableGiSubEntityTraits.Transparency;
            _defaultLayerId = editableGiSubEntityTraits.LayerId;
            _defaultLineTypeId = editableGiSubEntityTraits.LineTypeId;
            _defaultFillType = editableGiSubEntityTraits.FillType;
            _defaultLineWeight = editableGiSubEntityTraits.LineWeight;
            _defaultLineTypeScale = editableGiSubEntityTraits.LineTypeScale;
            _defaultThickness = editableGiSubEntityTraits.Thickness;
            _defaultVisualStyleId = editableGiSubEntityTraits.VisualStyleId;
        }
     
        /// <summary>
        /// Each setter takes effect on the shared traits at once; the cookie itself keeps no copy
        /// of the new value.
        /// </summary>
        public void SetColor(Color color) => _editableGiSubEntityTraits.Color = color;
        
        public void SetTransparency(Transparency transparency) => _editableGiSubEntityTraits.Transparency = transparency;
        
        public void SetLayerId(ObjectId layerId) => _editableGiSubEntityTraits.LayerId = layerId;
        
        public void SetLineTypeId(ObjectId lineTypeId) => _editableGiSubEntityTraits.LineTypeId = lineTypeId;

        public void SetFillType(FillType fillType) => _editableGiSubEntityTraits.FillType = fillType;
        
        public void SetLineWeight(LineWeight lineWeight) => _editableGiSubEntityTraits.LineWeight = lineWeight;
     
        public void SetLineTypeScale(double scale) => _editableGiSubEntityTraits.LineTypeScale = scale;
        
        public void SetThickness(double thickness) => _editableGiSubEntityTraits.Thickness = thickness;
        
        public void SetVisualStyleId(ObjectId visualStyleId) => _editableGiSubEntityTraits.VisualStyleId = visualStyleId;

        /// <summary>
        /// The selection marker is not part of the snapshot, so Dispose leaves in place whatever
        /// marker was last set.
        /// </summary>
        public void SetSelectionMarker(GsMarker gsMarker) => _editableGiSubEntityTraits.SetSelectionMarker(gsMarker);

        /// <summary>
        /// Writes each snapshot value back in the order it was read; calling this twice just writes
        /// the same values again. Copies of the cookie share the same traits object and snapshot,
        /// so disposing any copy restores them.
        /// </summary>
        public void Dispose()
        {
            _editableGiSubEntityTraits.Color = _defaultColor;
            _editableGiSubEntityTraits.Transparency = _defaultTransparency;
            _editableGiSubEntityTraits.LayerId = _defaultLayerId;
            _editableGiSubEntityTraits.LineTypeId = _defaultLineTypeId;
            _editableGiSubEntityTraits.FillType = _defaultFillType;
            _editableGiSubEntityTraits.LineWeight = _defaultLineWeight;
            _editableGiSubEntityTraits.LineTypeScale = _defaultLineTypeScale;
            _editableGiSubEntityTraits.Thickness = _defaultThickness;
            _editableGiSubEntityTraits.VisualStyleId = _defaultVisualStyleId;
        }
    }
}
