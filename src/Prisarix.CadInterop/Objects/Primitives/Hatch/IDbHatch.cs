/*
 * Declares the public contract of a hatch entity on top of ICadDbEntity: plane placement, fill
 * kind (pattern or gradient), boundary loops and the hatch line data. Boundary loops share one
 * integer index across LoopTypeAt, GetLoopAt, InsertLoopAt, RemoveLoopAt and GetAssocObjIdsAt, and
 * NumLoops is read-only beside them. IDbHatchInternal adds no members of its own; it joins this
 * contract with ICadDbObjectInternal.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Hatch;

[PublicAPI]
public interface IDbHatch : ICadDbEntity
{
    double Elevation { get; set; }
    CadVector3D Normal { get; set; }
    Color BackgroundColor { get; set; }

    int NumLoops { get; }
    HatchObjectType HatchObjectType { get; set; }

    bool IsGradient { get; }
    bool IsHatch { get; }
    GradientPatternType GradientType { get; }

    [NotNull]
    string GradientName { get; }

    double GradientAngle { get; set; }
    bool GradientOneColorMode { get; set; }
    float ShadeTintValue { get; set; }
    float GradientShift { get; set; }

    HatchPatternType PatternType { get; }

    [NotNull]
    string PatternName { get; }

    double PatternAngle { get; set; }
    double PatternSpace { get; set; }
    double PatternScale { get; set; }
    bool PatternDouble { get; set; }
    int NumPatternDefinitions { get; }
    HatchStyle HatchStyle { get; set; }
    int NumHatchLines { get; }

    bool IsSolidFill { get; }
    double Area { get; }

    /// <summary>
    /// Every loop query and edit takes the same loop index. A loop can be given as 2D curves, as
    /// vertex and bulge arrays, or as database object ids, and each form has both an append
    /// overload and an insert-at-index overload.
    /// </summary>
    int LoopTypeAt(int loopIndex);
    [NotNull]
    IGeCurve2D[] GetLoopAt(int loopIndex);
    /// <summary>
    /// The loop comes back as two arrays through out parameters, both marked non-null; callers pair
    /// vertices and bulges by position.
    /// </summary>
    void GetLoopAt(int loopIndex, [NotNull] out CadPoint2D[] vertices, [NotNull] out double[] bulges);
    void AppendLoop(int loopType, [NotNull] IGeCurve2D[] edgePtrs);
    void AppendLoop(int loopType, [NotNull] CadPoint2D[] vertices, [NotNull] double[] bulges);
    void AppendLoop(int loopType, [NotNull] ObjectId[] dbObjIds);
    void InsertLoopAt(int loopIndex, int loopType, [NotNull] IGeCurve2D[] edgePtrs);
    void InsertLoopAt(int loopIndex, int loopType, [NotNull] CadPoint2D[] vertices, [NotNull] double[] bulges);
    void InsertLoopAt(int loopIndex, int loopType, [NotNull] ObjectId[] dbObjIds);
    void RemoveLoopAt(int loopIndex);

    /// <summary>
    /// Associativity is read through a method, not a property, and is written through
    /// SetAssociative.
    /// </summary>
    bool Associative();
    void SetAssociative(bool isAssociative);
    CadPoint2D OriginPoint { get; set; }
    [NotNull]
    ObjectId[] GetAssocObjIdsAt(int loopIndex);
    [NotNull]
    ObjectId[] GetAssocObjIds();
    void RemoveAssocObjIds();

    void SetGradient(GradientPatternType gradientType, [NotNull] string gradName);
    /// <summary>
    /// Gradient colors and their values travel as two arrays of the same shape, both when read and
    /// when written by SetGradientColors.
    /// </summary>
    void GetGradientColors([NotNull] out Color[] colors, [NotNull] out double[] values);
    void SetGradientColors([NotNull] Color[] colors, [NotNull] double[] values);
    Color EvaluateGradientColorAt(float value);
    void SetPattern(HatchPatternType patType, [NotNull] string patName);
    void GetPatternDefinitionAt(int index,
        out double angle,
        out double baseX,
        out double baseY,
        out double offsetX,
        out double offsetY,
        [NotNull] out double[] dashes);

    /// <summary>
    /// The flag defaults to false, so callers may omit it.
    /// </summary>
    void EvaluateHatch(bool bUnderestimateNumLines = false);
    void GetHatchLineDataAt(int index, out CadPoint2D startPt, out CadPoint2D endPt);
    void GetHatchLinesData([NotNull] out CadPoint2D[] startPts, [NotNull] out CadPoint2D[] endPts);
    void ModifiedGraphics([NotNull] ICadDbEntity pObj);
}

/// <summary>
/// Adds no members; UsedImplicitly with WithMembers keeps the inherited members from being flagged
/// as unused when no callers are visible.
/// </summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbHatchInternal : IDbHatch, ICadDbObjectInternal
{
}
