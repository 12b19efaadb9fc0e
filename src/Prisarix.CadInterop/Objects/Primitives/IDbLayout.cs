using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives.PlotSettings;

namespace Prisarix.CadInterop.Objects.Primitives;

/// <summary>
/// AddToLayoutDict registers the layout under its LayoutName property, so set the name before
/// calling it. It also takes its own block table record id. GetViewportArray is annotated never to
/// return null.
/// </summary>
[PublicAPI]
public interface IDbLayout : IDbPlotSettings
{
    ObjectId BlockTableRecordId { get; set; }

    [NotNull]
    string LayoutName { get; set; }

    int TabOrder { get; set; }

    bool TabSelected { get; set; }

    bool AnnoAllVisible { get; set; }

    /// <summary>
    /// Adds this Layout object to a layout dictionary
    /// with the name specified in its LayoutName propery.
    /// </summary>
    /// <param name="database">Database to work with</param>
    /// <param name="blockTableRecordId">Blocktable record this layout refers to</param>
    void AddToLayoutDict([NotNull] CadDatabaseCookie database, ObjectId blockTableRecordId);

    [NotNull]
    ObjectId[] GetViewportArray();
}

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbLayoutInternal : IDbLayout, ICadDbObjectInternal
{
}
