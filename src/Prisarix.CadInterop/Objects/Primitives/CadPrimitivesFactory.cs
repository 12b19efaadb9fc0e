/*
 * Extension methods that fill a CadDbEntryBase<T> with a newly built CAD database object. Every
 * method follows the same path. It checks its reference arguments for null, then asks the entry's
 * own CadPrimitivesFactoryInternal to build the object. It hands the result back through the
 * entry's SetObject and returns. The factory is taken from the entry, so the entry decides what
 * builds the object, and this class keeps no state of its own. Most methods return the same entry
 * so calls can be chained. TryCreateMText can return null, and AddMcTableTo returns the created
 * table instead of the entry.
 */
namespace Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.Dimensions;
using Prisarix.CadInterop.Objects.Primitives.Entries;
using Prisarix.CadInterop.Objects.Primitives.Hatch;
using Prisarix.CadInterop.Objects.Primitives.MText;
using Prisarix.CadInterop.Objects.Primitives.PlotSettings;
using Prisarix.CadInterop.Objects.Primitives.Table;
using System.Collections.Generic;
using JetBrains.Annotations;
using CustomObjects;

/// <summary>
/// The class has no fields. All state involved lives in the entry passed as the first argument, so
/// results depend only on that entry's factory and the values given.
/// </summary>
[PublicAPI]
public static class CadPrimitivesFactory
{

    /// <summary>
    /// Generic path for database objects. T is only constrained to CadDbObjectBase, so the factory
    /// is asked for T itself. The entry receives it with the type argument inferred, not with an
    /// explicit ...Internal interface as in the typed methods below.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<T> CreateObject<T>([NotNull] this CadDbEntryBase<T> entry)
        where T : CadDbObjectBase
    {
        // The guard runs before entry is dereferenced for its factory. A null entry is therefore
        // reported at the guard as an argument error, not as a null reference failure on the next
        // line.
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateObject<T>();
        entry.SetObject(created);
        // Returning the same entry, not the created object, lets a caller chain further calls on
        // it.
        return entry;
    }

    /// <summary>
    /// Same shape as CreateObject&lt;T&gt;, but T must derive from CadDbEntityBase and the
    /// factory's entity builder is used.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<T> CreateEntity<T>([NotNull] this CadDbEntryBase<T> entry)
        where T : CadDbEntityBase
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateEntity<T>();
        entry.SetObject(created);
        return entry;
    }

    /// <summary>
    /// Only entry is guarded. center, normal and radius go to the factory unchanged, so a zero or
    /// negative radius or a zero normal is not rejected by this method.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbCircle> CreateCircle([NotNull] this CadDbEntryBase<IDbCircle> entry,
        CadPoint3D center,
        CadVector3D normal,
        double radius)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateCircle(center, normal, radius);
        // The explicit type argument names the internal interface the object is stored under. Each
        // typed method below pairs its public interface, here IDbCircle, with the matching
        // ...Internal one in this call.
        entry.SetObject<IDbCircleInternal>(created);
        return entry;
    }

    /// <summary>
    /// radiusRatio, startAngle and endAngle are forwarded without range checks. Their units and
    /// allowed ranges are whatever the internal factory accepts.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbEllipse> CreateEllipse([NotNull] this CadDbEntryBase<IDbEllipse> entry,
        CadPoint3D center,
        CadVector3D unitNormal,
        CadVector3D majorAxis,
        double radiusRatio,
        double startAngle,
        double endAngle)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateEllipse(center, unitNormal, majorAxis, radiusRatio, startAngle, endAngle);
        entry.SetObject<IDbEllipseInternal>(created);
        return entry;
    }

    /// <summary>
    /// Arc with an explicit plane normal. The overload below omits normal and calls the factory's
    /// four-argument CreateArc instead.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbArc> CreateArc([NotNull] this CadDbEntryBase<IDbArc> entry,
        CadPoint3D center,
        CadVector3D normal,
        double radius,
        double startAngle,
        double endAngle)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateArc(center, normal, radius, startAngle, endAngle);
        entry.SetObject<IDbArcInternal>(created);
        return entry;
    }

    /// <summary>
    /// Overload without a normal. center, radius and the two angles are passed to a different
    /// factory overload, so the plane used is chosen there.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbArc> CreateArc([NotNull] this CadDbEntryBase<IDbArc> entry,
        CadPoint3D center,
        double radius,
        double startAngle,
        double endAngle)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateArc(center, radius, startAngle, endAngle);
        entry.SetObject<IDbArcInternal>(created);
        return entry;
    }

    /// <summary>
    /// Only entry is guarded. start and end are forwarded as given, and equal points are not
    /// rejected here.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbLine> CreateLine([NotNull] this CadDbEntryBase<IDbLine> entry,
        CadPoint3D start,
        CadPoint3D end)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateLine(start, end);
        entry.SetObject<IDbLineInternal>(created);
        return entry;
    }

    /// <summary>
    /// Control-point form of a spline. The three arrays are checked only for null. Their lengths
    /// are not compared here, including whether weights matches controlPoints, and empty arrays
    /// pass the guards.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbSpline> CreateSpline([NotNull] this CadDbEntryBase<IDbSpline> entry,
        int degree,
        bool rational,
        bool closed,
        bool periodic,
        [NotNull] CadPoint3D[] controlPoints,
        [NotNull] double[] knots,
        [NotNull] double[] weights,
        double controlPtTol,
        double knotTol)
    {
        // Guards run in parameter order. When several arguments are null, the first one reported
        // is entry, then controlPoints, knots and weights in turn.
        Guard.ThrowIf.Argument.IsNull(entry);
        Guard.ThrowIf.Argument.IsNull(controlPoints);
        Guard.ThrowIf.Argument.IsNull(knots);
        Guard.ThrowIf.Argument.IsNull(weights);
        var created = entry.CadPrimitivesFactoryInternal.CreateSpline(degree, rational, closed, periodic, controlPoints, knots, weights, controlPtTol, knotTol);
        entry.SetObject<IDbSplineInternal>(created);
        return entry;
    }

    /// <summary>
    /// Fit-point form of a spline. startTangent and endTangent are arrays of vectors, not single
    /// vectors, and are forwarded as arrays after the null checks. An empty array passes these
    /// checks.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbSpline> CreateSpline([NotNull] this CadDbEntryBase<IDbSpline> entry,
        [NotNull] CadPoint3D[] fitPoints,
        [NotNull] CadVector3D[] startTangent,
        [NotNull] CadVector3D[] endTangent,
        KnotParametrization knotParam,
        int degree,
        double fitTolerance)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        Guard.ThrowIf.Argument.IsNull(fitPoints);
        Guard.ThrowIf.Argument.IsNull(startTangent);
        Guard.ThrowIf.Argument.IsNull(endTangent);
        var created = entry.CadPrimitivesFactoryInternal.CreateSpline(fitPoints, startTangent, endTangent, knotParam, degree, fitTolerance);
        entry.SetObject<IDbSplineInternal>(created);
        return entry;
    }

    /// <summary>
    /// Parameterless: the polyline comes back with whatever initial state the factory gives it.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbPolyline> CreatePolyline([NotNull] this CadDbEntryBase<IDbPolyline> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreatePolyline();
        entry.SetObject<IDbPolylineInternal>(created);
        return entry;
    }

    /// <summary>
    /// Full 2D polyline creation. vertices, bulges and vertexIdentifiers are each checked for null,
    /// but their lengths are not compared with one another in this method.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDb2DPolyline> Create2DPolyline([NotNull] this CadDbEntryBase<IDb2DPolyline> entry, 
        Poly2DType type, 
        [NotNull] CadPoint3D[] vertices, 
        double elevation, 
        bool closed, 
        double defStartWidth, 
        double defEndWidth,
        [NotNull] double[] bulges,
        [NotNull] int[] vertexIdentifiers)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        Guard.ThrowIf.Argument.IsNull(vertices);
        Guard.ThrowIf.Argument.IsNull(bulges);
        Guard.ThrowIf.Argument.IsNull(vertexIdentifiers);
        // elevation, closed and the two default widths are forwarded unchanged. Only the three
        // arrays and entry were checked above.
        var created = entry.CadPrimitivesFactoryInternal.Create2DPolyline(type, vertices, elevation, closed, defStartWidth, defEndWidth, bulges, vertexIdentifiers);
        entry.SetObject<IDb2DPolylineInternal>(created);
        return entry;
    }

    /// <summary>
    /// Parameterless overload. entry is the only argument, so it is the only one guarded.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDb2DPolyline> Create2DPolyline([NotNull] this CadDbEntryBase<IDb2DPolyline> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.Create2DPolyline();
        entry.SetObject<IDb2DPolylineInternal>(created);
        return entry;
    }

    /// <summary>
    /// vertices is checked for null only. An empty or single-point array passes this method, and
    /// type and closed are forwarded as given.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDb3DPolyline> Create3DPolyline([NotNull] this CadDbEntryBase<IDb3DPolyline> entry,
        Poly3DType type,
        [NotNull] CadPoint3D[] vertices,
        bool closed)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        Guard.ThrowIf.Argument.IsNull(vertices);
        var created = entry.CadPrimitivesFactoryInternal.Create3DPolyline(type, vertices, closed);
        entry.SetObject<IDb3DPolylineInternal>(created);
        return entry;
    }

    /// <summary>
    /// Parameterless overload, guarding only entry, like the 2D one above.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDb3DPolyline> Create3DPolyline([NotNull] this CadDbEntryBase<IDb3DPolyline> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.Create3DPolyline();
        entry.SetObject<IDb3DPolylineInternal>(created);
        return entry;
    }

    /// <summary>
    /// No geometry is supplied. The solid is whatever the factory builds with no input.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDb3DSolid> Create3DSolid([NotNull] this CadDbEntryBase<IDb3DSolid> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.Create3DSolid();
        entry.SetObject<IDb3DSolidInternal>(created);
        return entry;
    }

    /// <summary>
    /// position, height, rotation and normal are forwarded without range checks. style is passed as
    /// an ObjectId and is not looked up here.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbText> CreateText([NotNull] this CadDbEntryBase<IDbText> entry,
        CadPoint3D position,
        [NotNull] string text,
        ObjectId style,
        double height,
        double rotation,
        CadVector3D normal)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateText(position, text, style, height, rotation, normal);
        entry.SetObject<IDbTextInternal>(created);
        return entry;
    }

    /// <summary>
    /// Parameterless: no vertices or faces are supplied at creation.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbPolyFaceMesh> CreatePolyFaceMesh([NotNull] this CadDbEntryBase<IDbPolyFaceMesh> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreatePolyFaceMesh();
        entry.SetObject<IDbPolyFaceMeshInternal>(created);
        return entry;
    }

    /// <summary>
    /// Parameterless overload. The overload below supplies initial vertices and indices instead.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbSubDMesh> CreateSubDMesh([NotNull] this CadDbEntryBase<IDbSubDMesh> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateSubDMesh();
        entry.SetObject<IDbSubDMeshInternal>(created);
        return entry;
    }

    /// <summary>
    /// vertices and indices are read-only lists. This method checks them for null only and does not
    /// test that each index is below vertices.Count.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbSubDMesh> CreateSubDMesh([NotNull] this CadDbEntryBase<IDbSubDMesh> entry,
        [NotNull] IReadOnlyList<CadPoint3D> vertices, 
        [NotNull] IReadOnlyList<int> indices)
    {
        // Guards run indices, vertices, entry, the reverse of the parameter order. With several
        // null arguments, the first one reported is indices.
        Guard.ThrowIf.Argument.IsNull(indices);
        Guard.ThrowIf.Argument.IsNull(vertices);
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateSubDMesh(vertices, indices);
        entry.SetObject<IDbSubDMeshInternal>(created);
        return entry;
    }

    /// <summary>
    /// Parameterless: no corner points are supplied here.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbFace> CreateFace([NotNull] this CadDbEntryBase<IDbFace> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateFace();
        entry.SetObject<IDbFaceInternal>(created);
        return entry;
    }

    /// <summary>
    /// Parameterless: the attribute is created with no text, tag or position passed in.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbAttribute> CreateAttribute([NotNull] this CadDbEntryBase<IDbAttribute> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateAttribute();
        entry.SetObject<IDbAttributeInternal>(created);
        return entry;
    }

    /// <summary>
    /// Creates a table container with no arguments. Compare CreateBlockTableRecord below, which
    /// needs a name.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbBlockTable> CreateBlockTable([NotNull] this CadDbEntryBase<IDbBlockTable> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateBlockTable();
        entry.SetObject<IDbBlockTableInternal>(created);
        return entry;
    }

    /// <summary>
    /// name is checked for null only. An empty or duplicate name passes this method and reaches the
    /// factory unchanged.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbBlockTableRecord> CreateBlockTableRecord([NotNull] this CadDbEntryBase<IDbBlockTableRecord> entry,
        [NotNull] string name)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        Guard.ThrowIf.Argument.IsNull(name);
        var created = entry.CadPrimitivesFactoryInternal.CreateBlockTableRecord(name);
        entry.SetObject<IDbBlockTableRecordInternal>(created);
        return entry;
    }

    [Pure, NotNull]
    public static CadDbEntryBase<IDbLineTypeTable> CreateLineTypeTable([NotNull] this CadDbEntryBase<IDbLineTypeTable> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateLineTypeTable();
        entry.SetObject<IDbLineTypeTableInternal>(created);
        return entry;
    }

    /// <summary>
    /// Parameterless: the dictionary is created with no entries passed in.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbDictionary> CreateDictionary([NotNull] this CadDbEntryBase<IDbDictionary> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateDictionary();
        entry.SetObject<IDbDictionaryInternal>(created);
        return entry;
    }

    /// <summary>
    /// Parameterless: no boundary or pattern is supplied at creation.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbHatch> CreateHatch([NotNull] this CadDbEntryBase<IDbHatch> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateHatch();
        entry.SetObject<IDbHatchInternal>(created);
        return entry;
    }

    /// <summary>
    /// The single position is forwarded as given, and only entry is guarded.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbPoint> CreatePoint([NotNull] this CadDbEntryBase<IDbPoint> entry,
        CadPoint3D point)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreatePoint(point);
        entry.SetObject<IDbPointInternal>(created);
        return entry;
    }

    /// <summary>
    /// blockTableRecordId is not looked up here, so whether it names an existing record is left to
    /// the factory. The transformation matrix is forwarded unchanged.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbBlockReference> CreateBlockReference([NotNull] this CadDbEntryBase<IDbBlockReference> entry,
        ObjectId blockTableRecordId,
        CadMatrix3D transformation)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateBlockReference(blockTableRecordId, transformation);
        entry.SetObject<IDbBlockReferenceInternal>(created);
        return entry;
    }

    [Pure, NotNull]
    public static CadDbEntryBase<IDbPolygonMesh> CreatePolygonMesh([NotNull] this CadDbEntryBase<IDbPolygonMesh> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreatePolygonMesh();
        entry.SetObject<IDbPolygonMeshInternal>(created);
        return entry;
    }

    [Pure, NotNull]
    public static CadDbEntryBase<IDbRegion> CreateRegion([NotNull] this CadDbEntryBase<IDbRegion> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateRegion();
        entry.SetObject<IDbRegionInternal>(created);
        return entry;
    }

    /// <summary>
    /// Parameterless MText creation, which stores a result unconditionally. Compare TryCreateMText
    /// below, which can fail.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbMText> CreateMText([NotNull] this CadDbEntryBase<IDbMText> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateMText();
        entry.SetObject<IDbMTextInternal>(created);
        return entry;
    }

    /// <summary>
    /// Unlike the other creators this can return null. When the factory returns null for textData,
    /// nothing is stored on entry and null comes back, so the result must be checked before
    /// chaining on it.
    /// </summary>
    [Pure, CanBeNull]
    public static CadDbEntryBase<IDbMText> TryCreateMText([NotNull] this CadDbEntryBase<IDbMText> entry,
        [NotNull] MTextData textData)
    {
        // textData is guarded before entry. With both null, the textData failure is the one
        // reported.
        Guard.ThrowIf.Argument.IsNull(textData);
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.TryCreateMText(textData);
        if (created is null)
        {
            // Returning here skips SetObject, so a failed attempt leaves entry as it was before
            // the call.
            return null;
        }
        entry.SetObject<IDbMTextInternal>(created);
        return entry;
    }

    /// <summary>
    /// Returns the created table, not the entry, and carries no Pure mark. The table is built for
    /// targetBlockTableRecordId and is also handed to entry through SetObject.
    /// </summary>
    [NotNull]
    public static IMcTable AddMcTableTo([NotNull] this CadDbEntryBase<IMcTable> entry,
        ObjectId targetBlockTableRecordId)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.AddMcTableTo(targetBlockTableRecordId);
        entry.SetObject<IMcTableInternal>(created);
        // Returning created gives the caller the table directly, as in var table =
        // entry.AddMcTableTo(id), without reading it back through entry.
        return created;
    }

    /// <summary>
    /// Parameterless: the plot settings object starts with the factory's initial values.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbPlotSettings> CreatePlotSettings([NotNull] this CadDbEntryBase<IDbPlotSettings> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreatePlotSettings();
        entry.SetObject<IDbPlotSettingsInternal>(created);
        return entry;
    }

    /// <summary>
    /// Parameterless: tag, prompt and default text are not passed at creation.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbAttributeDefinition> CreateAttributeDefinition([NotNull] this CadDbEntryBase<IDbAttributeDefinition> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateAttributeDefinition();
        entry.SetObject<IDbAttributeDefinitionInternal>(created);
        return entry;
    }

    /// <summary>
    /// The following table creators take no arguments and differ only in the factory method and
    /// internal interface they use.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbDimStyleTable> CreateDimStyleTable([NotNull] this CadDbEntryBase<IDbDimStyleTable> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateDimStyleTable();
        entry.SetObject<IDbDimStyleTableInternal>(created);
        return entry;
    }

    [Pure, NotNull]
    public static CadDbEntryBase<IDbLayerTable> CreateLayerTable([NotNull] this CadDbEntryBase<IDbLayerTable> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateLayerTable();
        entry.SetObject<IDbLayerTableInternal>(created);
        return entry;
    }

    [Pure, NotNull]
    public static CadDbEntryBase<IDbTextStyleTable> CreateTextStyleTable([NotNull] this CadDbEntryBase<IDbTextStyleTable> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateTextStyleTable();
        entry.SetObject<IDbTextStyleTableInternal>(created);
        return entry;
    }

    /// <summary>
    /// Parameterless: the layout is created without a name.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbLayout> CreateLayout([NotNull] this CadDbEntryBase<IDbLayout> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateLayout();
        entry.SetObject<IDbLayoutInternal>(created);
        return entry;
    }

    /// <summary>
    /// Dimensions are created empty. Points and style are not passed at creation.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbOrdinateDimension> CreateOrdinateDimension([NotNull] this CadDbEntryBase<IDbOrdinateDimension> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateOrdinateDimension();
        entry.SetObject<IDbOrdinateDimensionInternal>(created);
        return entry;
    }

    [Pure, NotNull]
    public static CadDbEntryBase<IDbRotatedDimension> CreateRotatedDimension([NotNull] this CadDbEntryBase<IDbRotatedDimension> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateRotatedDimension();
        entry.SetObject<IDbRotatedDimensionInternal>(created);
        return entry;
    }

    /// <summary>
    /// Same contract as CreateBlockTableRecord. A null name is reported at the guard, and an empty
    /// name passes to the factory.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbLayerTableRecord> CreateLayerTableRecord([NotNull] this CadDbEntryBase<IDbLayerTableRecord> entry,
        [NotNull] string name)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        Guard.ThrowIf.Argument.IsNull(name);
        var created = entry.CadPrimitivesFactoryInternal.CreateLayerTableRecord(name);
        entry.SetObject<IDbLayerTableRecordInternal>(created);
        return entry;
    }

    /// <summary>
    /// Same contract again for text styles. entry is guarded before name, so with both null the
    /// entry failure is reported.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbTextStyleTableRecord> CreateTextStyleTableRecord([NotNull] this CadDbEntryBase<IDbTextStyleTableRecord> entry,
        [NotNull] string name)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        Guard.ThrowIf.Argument.IsNull(name);
        var created = entry.CadPrimitivesFactoryInternal.CreateTextStyleTableRecord(name);
        entry.SetObject<IDbTextStyleTableRecordInternal>(created);
        return entry;
    }

    /// <summary>
    /// Builds one standalone vertex at position. This method does not attach it to any polyline.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDb3DPolylineVertex> Create3DPolylineVertex([NotNull] this CadDbEntryBase<IDb3DPolylineVertex> entry,
        CadPoint3D position)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.Create3DPolylineVertex(position);
        entry.SetObject<IDb3DPolylineVertexInternal>(created);
        return entry;
    }
     
    /// <summary>
    /// Parameterless: no profile or geometry is supplied at creation.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbSurface> CreateSurface([NotNull] this CadDbEntryBase<IDbSurface> entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateSurface();
        entry.SetObject<IDbSurfaceInternal>(created);
        return entry;
    }

    /// <summary>
    /// Builds one standalone mesh vertex at position. Linking it to a mesh is not done by this
    /// method.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbPolyFaceMeshVertex> CreatePolyFaceMeshVertex([NotNull] this CadDbEntryBase<IDbPolyFaceMeshVertex> entry,
        CadPoint3D position)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreatePolyFaceMeshVertex(position);
        entry.SetObject<IDbPolyFaceMeshVertexInternal>(created);
        return entry;
    }

    /// <summary>
    /// The three vertex numbers are short values forwarded unchanged. They are not checked against
    /// a vertex count, and zero or negative values are not rejected here.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbFaceRecord> CreateFaceRecord([NotNull] this CadDbEntryBase<IDbFaceRecord> entry,
        short firstVertex,
        short secondVertex,
        short thirdVertex)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreateFaceRecord(firstVertex, secondVertex, thirdVertex);
        entry.SetObject<IDbFaceRecordInternal>(created);
        return entry;
    }

    /// <summary>
    /// Same pattern as the other vertex creators. Only entry is guarded, and position is forwarded
    /// as given.
    /// </summary>
    [Pure, NotNull]
    public static CadDbEntryBase<IDbPolygonMeshVertex> CreatePolygonMeshVertex([NotNull] this CadDbEntryBase<IDbPolygonMeshVertex> entry,
        CadPoint3D position)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        var created = entry.CadPrimitivesFactoryInternal.CreatePolygonMeshVertex(position);
        entry.SetObject<IDbPolygonMeshVertexInternal>(created);
        return entry;
    }
}
