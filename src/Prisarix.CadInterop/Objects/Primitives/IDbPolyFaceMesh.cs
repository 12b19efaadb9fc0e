using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives.Entries;

namespace Prisarix.CadInterop.Objects.Primitives;

/// <summary>
/// Represents poly-face mesh object, which consists of polyline vertices and polyface vertices.
/// </summary>
[PublicAPI]
public interface IDbPolyFaceMesh : ICadDbEntity
{
    /// <summary>
    /// Gets the number of vertices.
    /// </summary>
    short NumVertices { get; }

    /// <summary>
    /// Gets the number of faces.
    /// </summary>
    short NumFaces { get; }

    /// <summary>
    ///   Gets an object that can be used to add polyface mesh vertexes.
    /// </summary>
    [NotNull]
    CadDbEntryBase<T> NewVertexEntry<T>() where T : class, IDbPolyFaceMeshVertex;

    /// <summary>
    ///   Gets an object that can be used to add polyface mesh faces.
    /// </summary>
    [NotNull]
    CadDbEntryBase<T> NewFaceEntry<T>() where T : class, IDbFaceRecord;

    /// <summary>
    /// Gets the <see cref="IDbSequenceEnd"/> object associated with this polyface
    /// mesh. This lets you open the polyface mesh insert block.
    /// </summary>
    /// <param name="mode">Mode to open sequence end object.</param>
    /// <returns>Object that represents sequence end.</returns>
    [NotNull]
    IDbSequenceEnd OpenSequenceEnd(OpenMode mode);

    /// <summary>
    /// Gets the iterator object for the polyface mesh vertices.
    /// </summary>
    /// <returns>Object that contains the polyface mesh vertices.</returns>
    [NotNull]
    IDbObjectEnumerable VertexIterator();

    /// <summary>
    /// Gets the iterator object for the polyface mesh faces.
    /// </summary>
    /// <returns>Object that contains the polyface mesh face.</returns>
    [NotNull]
    IDbObjectEnumerable FaceIterator();
}
