/*
 * Annotation operations that act on the database object passed in, not on the implementer: reading
 * and setting annotative state and the force-all-visible flag, and resetting scale-dependent
 * properties.
 */
namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public interface IDbAnnotativeObjectPE
    {
        bool Annotative([NotNull] ICadDbObject @object);

        void SetAnnotative([NotNull] ICadDbObject @object, bool annotative);

        bool SetFromStyle([NotNull] ICadDbObject @object);

        /// <summary>
        /// Paired with SetForceAnnoAllVisible below as the getter for the same per-object flag.
        /// </summary>
        bool ForceAnnoAllVisible([NotNull] ICadDbObject @object);

        void SetForceAnnoAllVisible([NotNull] ICadDbObject @object, bool force);

        void ResetScaleDependentProperties([NotNull] ICadDbObject @object);
    }
}
