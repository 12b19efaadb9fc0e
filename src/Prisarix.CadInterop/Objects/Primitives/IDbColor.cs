namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// <para>This class allows you to specifiy color for sub-entities of solid or body or material.</para>
    /// <para>It allows face coloring of a solid with different colors.</para>
    /// <para>It allows clients to override color defined in the material.</para>
    /// </summary>
    [PublicAPI]
    public interface IDbColor : ICadDbObject
    {
        /// <summary>
        /// The Color used in this DbColor.
        /// </summary>
        Color Color { get; set; }
    }
}
