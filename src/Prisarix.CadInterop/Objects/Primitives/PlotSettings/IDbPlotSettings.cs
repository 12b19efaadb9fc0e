/*
 * Declares a plot settings object: settings name, configuration and media names, paper units,
 * rotation, scale, line weight flags and shaded-plot options. Many properties are read-only here.
 * Paper margins, paper size, origin, window area and custom scale come back through out parameters
 * instead of properties.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.PlotSettings;

[PublicAPI]
public interface IDbPlotSettings : ICadDbObject
{
    [NotNull]
    string PlotSettingsName { get; set; }
    [NotNull]
    string PlotCfgName { get; }
    [NotNull]
    string CanonicalMediaName { get; }
    PlotPaperUnits PlotPaperUnits { get; }
    bool PlotViewportBorders { get; set; }
    bool PlotPlotStyles { get; set; }
    bool ShowPlotStyles { get; set; }
    PlotRotation PlotRotation { get; }
    bool PlotCentered { get; }
    bool PlotHidden { get; set; }
    ShadePlotType ShadePlot { get; set; }
    ShadePlotResLevel ShadePlotResLevel { get; set; }
    short ShadePlotCustomDpi { get; set; }
    PlotType PlotType { get; }
    [NotNull]
    string PlotViewName { get; }
    bool UseStandardScale { get; }
    [NotNull]
    string CurrentStyleSheet { get; }
    StdScaleType StdScaleType { get; }
    double StdScale { get; }
    bool ScaleLineWeights { get; set; }
    bool PrintLineWeights { get; set; }
    bool DrawViewPortsFirst { get; set; }
    bool ModelType { get; }
    ObjectId ShadePlotId { get; }
    bool PlotWireframe { get; }
    bool PlotAsRaster { get; }

    /// <summary>
    /// The target database is given as a CadDatabaseCookie, not as an ObjectId.
    /// </summary>
    void AddToPlotSettingsDict(CadDatabaseCookie towhichDb);

    /// <summary>
    /// The four printable-area bounds come back as separate doubles, in the order min x, min y, max
    /// x, max y.
    /// </summary>
    void GetPlotPaperMargins(out double printableXmin,
        out double printableYmin,
        out double printableXmax,
        out double printableYmax);

    void GetPlotPaperSize(out double paperWidth, out double paperHeight);

    void GetPlotOrigin(out double x, out double y);

    /// <summary>
    /// The window area uses the same min-then-max order as the paper margins.
    /// </summary>
    void GetPlotWindowArea(out double xmin, out double ymin, out double xmax, out double ymax);

    /// <summary>
    /// The custom scale comes back as two parts; for example, a numerator of 1 and a denominator of
    /// 50 give a ratio of 0.02.
    /// </summary>
    void GetCustomPrintScale(out double numerator, out double denominator);

    /// <summary>
    /// The type and its ObjectId are written together here, while ShadePlot and ShadePlotId can
    /// each be read on their own.
    /// </summary>
    void SetShadePlot(ShadePlotType type, ObjectId shadePlotId);
}

/// <summary>
/// Adds no members; it joins IDbPlotSettings with ICadDbObjectInternal.
/// </summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbPlotSettingsInternal : IDbPlotSettings, ICadDbObjectInternal
{
}
