namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// Failed body generation produces empty bodies, so check IsNull before using a body's content.
    /// </summary>
    [PublicAPI]
    public interface IDbBody : ICadDbEntity
    {
        /// <summary>
        /// Indicates whether or not this body has no content.
        /// Any produced null bodies are a result of errors during the body generation.
        /// </summary>
        bool IsNull();
        /// <summary>
        /// Returns the number of changes of nth entity.
        /// </summary>
        int NumChanges();
    }
}
