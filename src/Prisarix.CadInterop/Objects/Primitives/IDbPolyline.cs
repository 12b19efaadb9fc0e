namespace Prisarix.CadInterop.Objects.Primitives;

using JetBrains.Annotations;

/// <summary>
/// Vertex indices are uint, so NumVerts - 1 on an empty polyline wraps to 4294967295 instead of
/// going negative; check NumVerts first. The GetPointAt, GetLineSegAt and GetArcSegAt overloads
/// differ only in the type of their out parameter. The caller must therefore declare the out
/// variable with its 2D or 3D type, because out var cannot choose between them. AddVertexAt keeps a
/// segment straight with its default bulge of 0. Its width defaults are -1 rather than 0, so an
/// omitted width and an explicit zero width reach the implementation as different values.
/// </summary>
[PublicAPI]
public interface IDbPolyline : IDbCurve
{
    bool IsOnlyLines { get; }

    /// <summary>
    /// This flag is read-only here. SetPlinegen is the only member of this interface that writes
    /// it.
    /// </summary>
    bool HasPlinegen { get; }

    double Elevation { get; set; }

    double Thickness { get; set; }

    double ConstantWidth { get; set; }

    CadVector3D Normal { get; set; }

    /// <summary>
    /// Gets the number of vertices in this polyline.
    /// </summary>
    uint NumVerts { get; }

    bool HasBulges { get; }

    bool HasVertexIdentifiers { get; }

    bool HasWidth { get; }

    /// <summary>
    /// Converts 3D polyline to 2D polyline.
    /// </summary>
    /// <remarks>
    /// The new 2D polyline has the ObjectId of the current Polyline.
    /// The 3D polyline is erased.
    /// </remarks>
    [NotNull]
    IDb2DPolyline Convert(bool transferId = true);

    /// <summary>
    /// Gets the 3D location of the vertex stored in the Polyline at the specified index.
    /// </summary>
    /// <param name="vertexIndex">Index of the vertex for which to get the location.</param>
    /// <param name="point">Point where specified vertex is stored.</param>
    void GetPointAt(uint vertexIndex, out CadPoint3D point);

    /// <summary>
    ///   Gets the type of segment between the specified vertices.
    /// </summary>
    /// <param name="index">Index of start vertex..</param>
    /// <returns>
    ///   Type of segment.
    /// </returns>
    /// <exception cref="System.ArgumentOutOfRangeException">index</exception>
    SegmentType SegType(uint index);

    /// <summary>
    /// Retrieves a linear segment (2D) of the polyline.
    /// </summary>
    /// <param name="index">Index of the start vertex of the segment.</param>
    /// <param name="segment">Line segment</param>
    void GetLineSegAt(uint index, [NotNull] out IGeLineSeg2D segment);

    /// <summary>
    /// Retrieves a linear segment (3D) of the polyline.
    /// </summary>
    /// <param name="index">Index of the start vertex of the segment.</param>
    /// <param name="segment">Line segment</param>
    void GetLineSegAt(uint index, [NotNull] out IGeLineSeg3D segment);

    /// <summary>
    /// Retrieves an arc segment (2D) of the polyline.
    /// </summary>
    /// <param name="index">Index of the start vertex of the segment.</param>
    /// <param name="segment">Arc segment</param>
    void GetArcSegAt(uint index, [NotNull] out IGeCircArc2D segment);

    /// <summary>
    /// Retrieves an arc segment (3D) of the polyline.
    /// </summary>
    /// <param name="index">Index of the start vertex of the segment.</param>
    /// <param name="segment">Arc segment</param>
    void GetArcSegAt(uint index, [NotNull] out IGeCircArc3D segment);

    /// <summary>
    ///   Checks whether the given 2D point is on segment with specified
    /// index.
    /// </summary>
    /// <param name="index">Segment index.</param>
    /// <param name="pt2D">Point to check.</param>
    /// <param name="param">Found parameter</param>
    /// <returns>Value indicating whether the given 2D point is on given segment.</returns>
    bool OnSegAt(uint index, CadPoint2D pt2D, out double param);

    void SetClosed(bool value);

    /// <summary>
    /// Marks the optimal fit flag of this polyline indicating
    /// wether to use arbitrary arcs generation algorithm.
    /// </summary>
    /// <remarks>
    /// For optimal fit polylines these objects are only used:
    /// <list type="bullet">
    /// <item>fit surface object (e.g. cylinder)</item>
    /// <item>2D trim polygon for the fit surface</item>
    /// <item>3D part which is either <see cref="IDb2DPolyline"/> or <see cref="IDbPolyline"/> with auxiliary curve flag set.</item>
    /// </list>
    /// </remarks>
    void SetPlinegen(bool value);

    /// <summary>
    /// Adds vertex at the specified position using the passed in parameters.
    /// </summary>
    /// <param name="index">Index to add the new vertex at.</param>
    /// <param name="pt">The 2D point location</param>
    /// <param name="bulge">Optional bulge.</param>
    /// <param name="startWidth">Optional start width.</param>
    /// <param name="endWidth">Optional end width.</param>
    /// <param name="vertexIdentifier"> Normally 0, or between 0 and the number of vertices. Only valid if the polyline is a fit surface frame.</param>
    void AddVertexAt(uint index, CadPoint2D pt, double bulge = 0, double startWidth = -1, double endWidth = -1, int vertexIdentifier = 0);

    /// <summary>
    /// Removes a vertex from this polyline.
    /// </summary>
    /// <param name="index">Index of the vertex to remove.</param>
    void RemoveVertexAt(uint index);

    /// <summary>
    /// Retreives the location at an index in the Polyline.
    /// </summary>
    /// <param name="index">Index to the vertex. </param>
    /// <param name="point">Parameter to hold the 2D point</param>
    void GetPointAt(uint index, out CadPoint2D point);

    /// <summary>
    /// Retreives the bulge at an index in the Polyline.
    /// </summary>
    /// <param name="index">Index to the vertex. </param>
    double GetBulgeAt(uint index);

    /// <summary>
    /// Retrieves the vertex identifier at an index in the Polyline. Only valid when the Polyline
    /// has been marked as a fit surface.
    /// </summary>
    /// <param name="index">Index to the vertex. </param>
    int GetVertexIdentifierAt(uint index);

    /// <summary>
    /// Retrieves the start and end widths at an index in the Polyline.
    /// </summary>
    /// <param name="index">Index to the vertex.</param>
    /// <param name="startWidth">start width</param>
    /// <param name="endWidth">end width</param>
    void GetWidthsAt(uint index, out double startWidth, out double endWidth);

    /// <summary>
    /// Sets the vertex location at an index.
    /// </summary>
    /// <param name="index">The index of the vertex to modify.</param>
    /// <param name="pt">The 2D point location</param>
    void SetPointAt(uint index, CadPoint2D pt);

    /// <summary>
    /// Sets the bulge  at an index.
    /// </summary>
    /// <param name="index">The index of the vertex to modify.</param>
    /// <param name="bulge">The bulge value</param>
    void SetBulgeAt(uint index, double bulge);

    /// <summary>
    /// Sets the vertex identifier at an index, only valid when the Polyline has been marked as a fit surface.
    /// </summary>
    /// <param name="index"> Index of the vertex where the identifier should be placed.</param>
    /// <param name="suggestedValue">Vertex id. This is normally 0, or 1 through the number of vertices.</param>
    void SetVertexIdentifierAt(uint index, int suggestedValue);

    /// <summary>
    /// Sets the start and end width of a vertex in the Polyline.
    /// </summary>
    /// <param name="index">Index to the vertex. </param>
    /// <param name="startWidth">start width</param>
    /// <param name="endWidth">end width</param>
    void SetWidthsAt(uint index, double startWidth, double endWidth);

    /// <summary>
    /// MinimizeMemory and MaximizeMemory take no arguments. Reset is the variant that sizes storage
    /// to a given vertex count.
    /// </summary>
    void MinimizeMemory();

    void MaximizeMemory();

    /// <summary>
    /// Reuse or Reallocate memory for points and attributes as specified. Either numVertices
    /// sized array or the inbuilt memory can be used if the flag is specified respectively.
    /// </summary>
    /// <param name="reuse"> flag: reuse existing inbuilt memory that have been reserved already
    /// earlier by setting the resize flag in a constructor.</param>
    /// <param name="numVertices">New polyline length.</param>
    void Reset(bool reuse, uint numVertices);
}

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbPolylineInternal : IDbPolyline, ICadDbObjectInternal
{
}
