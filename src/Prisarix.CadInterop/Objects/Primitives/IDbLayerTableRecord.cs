/*
 * Declares a layer record that holds visibility, locking, plotting and display settings such as
 * color, transparency, linetype, material, lineweight and plot style. It also exposes a drawable,
 * and reports and removes per-viewport overrides of those settings, while the internal counterpart
 * adds nothing.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbLayerTableRecord : IDbSymbolTableRecord
{
    bool IsFrozen { get; set; }

    bool IsOff { get; set; }

    bool Vpdflt { get; set; }

    bool IsLocked { get; set; }

    Color Color { get; set; }

    Transparency Transparency { get; set; }

    ObjectId LineTypeObjectId { get; set; }

    ObjectId MaterialId { get; set; }

    bool IsPlottable { get; set; }

    LineWeight LineWeight { get; set; }

    [NotNull]
    string PlotStyleName { get; set; }

    ObjectId PlotStyleNameId { get; set; }

    bool IsInUse { get; }

    [NotNull]
    string Description { get; set; }

    bool IsHidden { get; set; }

    bool HasAnyOverrides { get; }

    bool IsReconciled { get; set; }

    [NotNull]
    IGiDrawable Drawable();

    /// <summary>
    /// Each Remove method takes the viewport whose override is dropped. RemoveViewportOverrides
    /// clears every kind for one viewport, and RemoveAllOverrides clears them for all viewports.
    /// </summary>
    void RemoveColorOverride(ObjectId viewportId);

    void RemoveLineTypeOverride(ObjectId viewportId);

    void RemoveLineWeightOverride(ObjectId viewportId);

    void RemovePlotStyleOverride(ObjectId viewportId);

    void RemoveTransparencyOverride(ObjectId viewportId);

    void RemoveViewportOverrides(ObjectId viewportId);

    void RemoveAllOverrides();

    bool HasOverrides(ObjectId viewportId);
}

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbLayerTableRecordInternal : IDbLayerTableRecord, ICadDbObjectInternal
{
}
