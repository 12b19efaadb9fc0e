namespace Prisarix.CadInterop.Objects.Primitives;

using JetBrains.Annotations;

/// <summary>
/// Represents a face, that is, a triangle or rectangle defined by three an four vertices.
/// </summary>
[PublicAPI]
public interface IDbFace : ICadDbEntity
{
    /// <summary>
    /// Gets the vertex for a specified index.
    /// </summary>
    /// <param name="index">Zero-based vertex index</param>
    CadPoint3D GetVertexAt(ushort index);

    /// <summary>
    /// Sets the vertex for a specified index.
    /// </summary>
    /// <param name="index">Zero-based vertex index</param>
    /// <param name="point">Point to set.</param>
    void SetVertexAt(ushort index, CadPoint3D point);

    /// <summary>
    /// Gets the visibility of the edge at the specified index.
    /// </summary>
    /// <param name="index">Zero-based vertex index</param>
    bool IsEdgeVisibleAt(ushort index);

    /// <summary>
    /// Makes edge, starting at the specified index, visible.
    /// </summary>
    /// <param name="index">Zero-based vertex index</param>
    void MakeEdgeVisibleAt(ushort index);

    /// <summary>
    /// Makes edge, starting at the specified index, invisible.
    /// </summary>
    /// <param name="index">Zero-based vertex index</param>
    void MakeEdgeInvisibleAt(ushort index);
}

/// <summary>
/// Vertex and edge indices are zero-based ushort values. The summary says a face has three or four
/// vertices, so the meaningful indices run from 0 to 3. Edge i starts at vertex i.
/// </summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbFaceInternal : IDbFace, ICadDbObjectInternal
{
}
