using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

/// <summary>
/// Stored vertex indices are signed short while faceIndex is unsigned ushort. C# converts neither
/// type to the other implicitly, so passing one index kind where the other is expected needs an
/// explicit cast.
/// </summary>
[PublicAPI]
public interface IDbFaceRecord : ICadDbEntity
{
    /// <summary>
    /// Gets a zero-based index of vertex in a sibling IDbPolyFaceMeshVertex object.
    /// </summary>
    /// <param name="faceIndex">Index of face.</param>
    /// <returns>Index of vertex.</returns>
    short GetVertexAt(ushort faceIndex);

    /// <summary>
    /// Sets face vertex index.
    /// </summary>
    /// <param name="faceIndex">Zero-based index of face.</param>
    /// <param name="vertexIndex">Index of vertex in a sibling IDbPolyFaceMeshVertex object.</param>
    void SetVertexAt(ushort faceIndex, short vertexIndex);

    /// <summary>
    /// Gets a value indicating whether edge on the given side of the face is visible.
    /// </summary>
    /// <param name="faceIndex">Zero-based index of vertex.</param>
    /// <returns>Value indicating whether edge on the given side of the face is visible.</returns>
    bool IsEdgeVisibleAt(ushort faceIndex);

    /// <summary>
    /// Makes specified edge visible.
    /// </summary>
    /// <param name="faceIndex">Zero-based index of face.</param>
    void MakeEdgeVisibleAt(ushort faceIndex);

    /// <summary>
    /// Makes specified edge invisible.
    /// </summary>
    /// <param name="faceIndex">Zero-based index of face.</param>
    void MakeEdgeInvisibleAt(ushort faceIndex);
}

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbFaceRecordInternal : IDbFaceRecord, ICadDbObjectInternal
{
}
