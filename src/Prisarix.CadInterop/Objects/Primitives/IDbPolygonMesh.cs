using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives.Entries;

namespace Prisarix.CadInterop.Objects.Primitives;

/// <summary>
/// Represents a polygon mesh (polymesh) object.
/// </summary>
[PublicAPI]
public interface IDbPolygonMesh : ICadDbEntity
{
    /// <summary>
    /// Gets or sets the mesh type for this polygon mesh.
    /// </summary>
    PolyMeshType PolyMeshType { get; set; }

    /// <summary>
    /// Gets or sets the number of vertices in M (row) for this polygon mesh.
    /// </summary>
    short MSize { get; set; }

    /// <summary>
    /// Gets or sets the number of vertices in N (col) for this polygon mesh.
    /// </summary>
    short NSize { get; set; }

    /// <summary>
    /// Gets a value indicating whether this polygon mesh is closed in the M director.
    /// In other words, the last row wraps around to the first row.
    /// </summary>
    bool IsMClosed { get; }

    /// <summary>
    /// Gets a value indicating whether this polygon mesh is closed in the N director.
    /// In other words, the last row column wraps around to the first column.
    /// </summary>
    bool IsNClosed { get; }

    /// <summary>
    /// Gets or sets the number of vertices to generate in the M direction
    /// for surface approximation, when PolyMeshType is cubic splien curve (quadratic)
    /// or quadratic b-spline curve (quadratic).
    /// </summary>
    short MSurfaceDensity { get; set; }

    /// <summary>
    /// Gets or sets the number of vertices to generate in the N direction
    /// for surface approximation, when PolyMeshType is cubic splien curve (quadratic)
    /// or quadratic b-spline curve (quadratic).
    /// </summary>
    short NSurfaceDensity { get; set; }

    /// <summary>
    /// Converts this polymesh object to a new type.
    /// </summary>
    /// <remarks>
    /// This function will fail if the value is QuadSurfaceType.
    /// </remarks>
    /// <param name="newVal">Value indicating to which new type this polymesh object will be converted.</param>
    void ConvertToPolyMeshType(PolyMeshType newVal);

    /// <summary>
    /// Closes this polygon mesh in the M direction by adding another row of vertices
    /// that is a copy of the first row.
    /// </summary>
    /// <remarks>
    /// This function has no effect if the polygon mesh is already closed in the M direction.
    /// </remarks>
    void MakeMClosed();

    /// <summary>
    /// Opens this polygon mesh in the M direction by removing the last
    /// row of vertices.
    /// </summary>
    /// <remarks>
    /// This function has no effect if the polygon mesh is already open in the M direction.
    /// </remarks>
    void MakeMOpen();

    /// <summary>
    /// Closes this polygon mesh in the N direction by adding another row of vertices
    /// that is a copy of the first row.
    /// </summary>
    /// <remarks>
    /// This function has no effect if the polygon mesh is already closed in the N direction.
    /// </remarks>
    void MakeNClosed();

    /// <summary>
    /// Opens this polygon mesh in the N direction by removing the last
    /// row of vertices.
    /// </summary>
    /// <remarks>
    /// This function has no effect if the polygon mesh is already open in the N direction.
    /// </remarks>
    void MakeNOpen();

    /// <summary>
    /// Projects all triangular meshes.
    /// </summary>
    void Straighten();

    /// <summary>
    /// Fits a polygon mesh to the respective surface type.
    /// Control points are used as weight.
    /// </summary>
    void SurfaceFit();

    /// <summary>
    /// Fits a polygon mesh to the specified surface type, using the surface density
    /// to specify the number of vertices in M (row) and N (col) dimensions.
    /// </summary>
    /// <param name="surfType">Surface type.</param>
    /// <param name="surfu">Surface density in M coordinate direction.</param>
    /// <param name="surfv">Surface density in N coordinate direction.</param>
    void SurfaceFit(PolyMeshType surfType, short surfu, short surfv);

    /// <summary>
    /// Creates object that can be used to create polygon mesh vertexes.
    /// </summary>
    /// <typeparam name="T">Type of polygon mesh vertex.</typeparam>
    [MustUseReturnValue]
    [NotNull]
    CadDbEntryBase<T> NewEntry<T>() where T : class, IDbPolygonMeshVertex;

    /// <summary>
    /// Gets the <see cref="IDbSequenceEnd"/> object associated with this mesh.
    /// This lets you open the polygon mesh insert block.
    /// </summary>
    /// <param name="mode">Mode for opening entity.</param>
    [NotNull]
    IDbSequenceEnd OpenSequenceEnd(OpenMode mode);

    /// <summary>
    /// Gets the iterator object for the polygon mesh vertices.
    /// </summary>
    [NotNull]
    IDbObjectEnumerable VertexIterator();
}
