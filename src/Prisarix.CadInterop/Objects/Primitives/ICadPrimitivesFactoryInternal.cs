/*
 * Internal factory for new database objects. It has generic creators for any object or entity
 * type, then one or more creators per kind, each returning that kind's Internal interface, grouped
 * in regions. Most kinds pair a parameterless creator with one that takes the initial geometry or
 * name. Every creator is marked NotNull except TryCreateMText, which is marked CanBeNull. Some
 * region names, such as Common, MeshClasses and SolidSurfaceClasses, occur twice, so related
 * creators can sit in two places.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives.Hatch;
using Prisarix.CadInterop.Objects.Primitives.MText;
using Prisarix.CadInterop.Objects.Primitives.PlotSettings;
using Prisarix.CadInterop.Objects.Primitives.Table;

namespace Prisarix.CadInterop.Objects.Primitives;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
interface ICadPrimitivesFactoryInternal
{
    #region Common

    /// <summary>
    /// In this generic creator T must derive from CadDbObjectBase, and in CreateEntity&lt;T&gt;
    /// from CadDbEntityBase; each returns the result typed as T.
    /// </summary>
    [NotNull]
    T CreateObject<T>()
        where T : CadDbObjectBase;

    [NotNull]
    T CreateEntity<T>()
        where T : CadDbEntityBase;

    /// <summary>
    /// Runtime counterpart of CreateEntity&lt;T&gt; for a type known only as a System.Type; the
    /// result is typed as CadDbEntityBase, so callers must cast it.
    /// </summary>
    [NotNull]
    CadDbEntityBase CreateEntity([NotNull] System.Type type);

    #endregion

    #region CircleClasses

    [NotNull]
    IDbCircleInternal CreateCircle();

    /// <summary>
    /// Takes the center, normal and radius up front, which the parameterless overload does not.
    /// </summary>
    [NotNull]
    IDbCircleInternal CreateCircle(CadPoint3D center, CadVector3D normal, double radius);

    #endregion

    #region Ellipse

    [NotNull]
    IDbEllipseInternal CreateEllipse();

    [NotNull]
    IDbEllipseInternal CreateEllipse(
        CadPoint3D center,
        CadVector3D unitNormal,
        CadVector3D majorAxis,
        double radiusRatio,
        double startAngle,
        double endAngle);

    #endregion

    #region Arc

    [NotNull]
    IDbArcInternal CreateArc();

    [NotNull]
    IDbArcInternal CreateArc(CadPoint3D center, CadVector3D normal, double radius, double startAngle, double endAngle);

    /// <summary>
    /// Same as the overload above, but without a normal argument.
    /// </summary>
    [NotNull]
    IDbArcInternal CreateArc(CadPoint3D center, double radius, double startAngle, double endAngle);

    #endregion

    #region Line

    [NotNull]
    IDbLineInternal CreateLine();

    [NotNull]
    IDbLineInternal CreateLine(CadPoint3D start, CadPoint3D end);

    #endregion

    #region Spline

    [NotNull]
    IDbSplineInternal CreateSpline();

    /// <summary>
    /// There are two spline forms. This one takes control points, knots and weights directly; the
    /// next takes fit points, tangents and a KnotParametrization, plus a fit tolerance.
    /// </summary>
    [NotNull]
    IDbSplineInternal CreateSpline(
        int degree,
        bool rational,
        bool closed,
        bool periodic,
        [NotNull] CadPoint3D[] controlPoints,
        [NotNull] double[] knots,
        [NotNull] double[] weights,
        double controlPtTol,
        double knotTol);

    /// <summary>
    /// Both tangent parameters are arrays of vectors, not single vectors.
    /// </summary>
    [NotNull]
    IDbSplineInternal CreateSpline(
        [NotNull] CadPoint3D[] fitPoints,
        [NotNull] CadVector3D[] startTangent,
        [NotNull] CadVector3D[] endTangent,
        KnotParametrization knotParam,
        int degree,
        double fitTolerance);

    #endregion

    #region Polyline

    [NotNull]
    IDbPolylineInternal CreatePolyline();

    [NotNull]
    IDb2DPolylineInternal Create2DPolyline();

    /// <summary>
    /// vertices and vertexIdentifiers are marked NotNull but bulges is not. elevation, closed and
    /// the two default widths are single values.
    /// </summary>
    [NotNull]
    IDb2DPolylineInternal Create2DPolyline(
        Poly2DType type,
        [NotNull] CadPoint3D[] vertices,
        double elevation,
        bool closed,
        double defStartWidth,
        double defEndWidth,
        double[] bulges,
        [NotNull] int[] vertexIdentifiers);

    [NotNull]
    IDb3DPolylineInternal Create3DPolyline();

    /// <summary>
    /// The 3D form takes only a Poly3DType, the vertices and a closed flag, with no widths, bulges
    /// or elevation.
    /// </summary>
    [NotNull]
    IDb3DPolylineInternal Create3DPolyline(Poly3DType type, [NotNull] CadPoint3D[] vertices, bool closed);

    #endregion

    #region Solid

    [NotNull]
    IDb3DSolidInternal Create3DSolid();

    #endregion

    #region Text

    [NotNull]
    IDbTextInternal CreateText();

    [NotNull]
    IDbTextInternal CreateText(
        CadPoint3D position,
        [NotNull] string text,
        ObjectId style,
        double height,
        double rotation,
        CadVector3D normal);

    #endregion

    #region Mesh

    [NotNull]
    IDbPolyFaceMeshInternal CreatePolyFaceMesh();

    [NotNull]
    IDbSubDMeshInternal CreateSubDMesh();

    /// <summary>
    /// Subdivision mesh built from read-only lists of vertices and int indices.
    /// </summary>
    [NotNull]
    IDbSubDMeshInternal CreateSubDMesh(
        [NotNull] IReadOnlyList<CadPoint3D> vertces,
        [NotNull] IReadOnlyList<int> indices);

    #endregion

    #region Face

    [NotNull]
    IDbFaceInternal CreateFace();

    #endregion

    #region Attribute

    [NotNull]
    IDbAttributeInternal CreateAttribute();

    #endregion

    #region BlockTableClasses

    [NotNull]
    IDbBlockTableInternal CreateBlockTable();

    /// <summary>
    /// Table records are created by name; the layer and text style record creators under Common
    /// follow the same pattern.
    /// </summary>
    [NotNull]
    IDbBlockTableRecordInternal CreateBlockTableRecord([NotNull] string name);

    #endregion

    #region LinetypeTableClasses

    [NotNull]
    IDbLineTypeTableInternal CreateLineTypeTable();

    #endregion

    #region Dictionary

    [NotNull]
    IDbDictionaryInternal CreateDictionary();

    #endregion

    #region Hatch

    [NotNull]
    IDbHatchInternal CreateHatch();

    #endregion

    #region Point

    [NotNull]
    IDbPointInternal CreatePoint(CadPoint3D point);

    #endregion

    #region BlockReference

    /// <summary>
    /// Takes the ObjectId of a block table record and a CadMatrix3D transformation.
    /// </summary>
    [NotNull]
    IDbBlockReferenceInternal CreateBlockReference(ObjectId blockTableRecordId, CadMatrix3D transformation);

    #endregion

    #region MeshClasses

    [NotNull]
    IDbPolygonMeshInternal CreatePolygonMesh();

    #endregion

    #region SolidSurfaceClasses

    #region Region

    [NotNull]
    IDbRegionInternal CreateRegion();

    #endregion Region

    #endregion

    #region MText

    /// <summary>
    /// Non-null counterpart of TryCreateMText below, which builds its text from MTextData instead.
    /// </summary>
    [NotNull]
    IDbMTextInternal CreateMText();

    /// <returns>
    /// <c>null</c> in case of error.
    /// </returns>
    [CanBeNull]
    IDbMTextInternal TryCreateMText([NotNull] MTextData mTextData);

    #endregion

    #region TableClasses

    /// <summary>
    /// Unlike the Create methods, this takes the ObjectId of a target block table record and
    /// returns the table as IMcTableInternal.
    /// </summary>
    [NotNull]
    IMcTableInternal AddMcTableTo(ObjectId targetBlockTableRecordId);

    #endregion

    #region PlotSettingsClasses

    [NotNull]
    IDbPlotSettingsInternal CreatePlotSettings();

    #endregion

    #region Attribute Definition

    [NotNull]
    IDbAttributeDefinitionInternal CreateAttributeDefinition();

    #endregion

    #region Dimstyle Table

    [NotNull]
    IDbDimStyleTableInternal CreateDimStyleTable();

    #endregion

    #region Layer Table

    [NotNull]
    IDbLayerTableInternal CreateLayerTable();

    #endregion

    #region TextStyle Table

    [NotNull]
    IDbTextStyleTableInternal CreateTextStyleTable();

    #endregion

    #region Layout

    [NotNull]
    IDbLayoutInternal CreateLayout();

    #endregion

    #region OrdinateDimension

    /// <summary>
    /// No using directive imports Dimensions, so the name is qualified and resolved through the
    /// enclosing namespaces.
    /// </summary>
    [NotNull]
    Dimensions.IDbOrdinateDimensionInternal CreateOrdinateDimension();
    #endregion

    #region RotatedDimension

    [NotNull]
    Dimensions.IDbRotatedDimensionInternal CreateRotatedDimension();
    #endregion

    #region Common

    [NotNull]
    IDbLayerTableRecordInternal CreateLayerTableRecord([NotNull] string name);

    [NotNull]
    IDbTextStyleTableRecordInternal CreateTextStyleTableRecord([NotNull] string name);

    /// <summary>
    /// Vertex creators here and under MeshClasses take only a position.
    /// </summary>
    [NotNull]
    IDb3DPolylineVertexInternal Create3DPolylineVertex(CadPoint3D position);

    #endregion

    #region SolidSurfaceClasses

    [NotNull]
    IDbSurfaceInternal CreateSurface();

    #endregion

    #region MeshClasses

    [NotNull]
    IDbPolyFaceMeshVertexInternal CreatePolyFaceMeshVertex(CadPoint3D position);

    /// <summary>
    /// Face record built from three vertex indices typed as short.
    /// </summary>
    [NotNull]
    IDbFaceRecordInternal CreateFaceRecord(short firstVertex, short secondVertex, short thirdVertex);

    [NotNull]
    IDbPolygonMeshVertexInternal CreatePolygonMeshVertex(CadPoint3D position);

    #endregion

    #region ViewportClasses

    [NotNull]
    IDbViewportTableRecordInternal CreateViewportTableRecord();

    #endregion
}
