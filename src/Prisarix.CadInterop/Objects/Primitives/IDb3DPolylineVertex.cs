namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// Interface representing a 3DPolyline vertex.
    /// </summary>
    [PublicAPI]
    public interface IDb3DPolylineVertex : IDbVertex
    {
        /// <summary>
        /// <para>Get or set the vertex type.</para>
        /// <para>Specifies the type of 3DPolyline vertex. Defaults to 'Vertex3DType.Straight'.</para>
        /// </summary>
        Vertex3DType VertexType { get; set; }

        /// <summary>
        /// Gets or sets the location of the vertex.
        /// </summary>
        CadPoint3D Position { get; set; }
    }

    /// <summary>
    /// Internal view returned by Create3DPolylineVertex, with ICadDbObjectInternal added to the
    /// public vertex interface.
    /// </summary>
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IDb3DPolylineVertexInternal : IDb3DPolylineVertex, ICadDbObjectInternal
    {
    }
}
