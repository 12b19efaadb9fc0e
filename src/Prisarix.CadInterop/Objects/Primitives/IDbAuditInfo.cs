namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// <para>This interface controls and modifies the auditing</para>
    /// <para>When this interface object is passed to Audit function, the error report can be customized by modifying this object in the overridden functions.</para>
    /// </summary>
    [PublicAPI]
    public interface IDbAuditInfo
    {
        /// <summary>
        /// This function reports the error. The derived classes can override this function to customize the error report.
        /// </summary>
        /// <param name="name">Property name of the validation</param>
        /// <param name="value">The value of the property</param>
        /// <param name="validation">A list of valid value</param>
        /// <param name="defaultValue">The default value to use</param>
        void PrintError([NotNull] string name,[NotNull] string value,[NotNull] string validation,[NotNull] string defaultValue);
    }
}
