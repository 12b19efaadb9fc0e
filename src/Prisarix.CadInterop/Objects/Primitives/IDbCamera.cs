namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// <para>This class encapsulates the camera entity</para>
    /// </summary>
    [PublicAPI]
    public interface IDbCamera : ICadDbEntity
    {
        /// <summary>
        /// The associated <see cref="IDbAbstractViewTableRecord"/> Id.
        /// </summary>
        ObjectId View { get; set; }
    }
}
