namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A path of object ids running from a top object down to a leaf. FullPath includes the leaf
    /// and Path leaves it out, so a FullPath of 3 ids gives a Path of 2. Each Set overload and
    /// SetFullPath replaces the whole path, and their database cookie may be null. IsSimpleObjectId
    /// tells when the path reduces to a single object.
    /// </summary>
    [PublicAPI]
    public interface IDbCompoundObjectId
    {
        /// <summary>
        /// The the ObjectId of the top object in the selected path.
        /// </summary>
        ObjectId TopId { get; }
        /// <summary>
        /// The ObjectId of the leaf object in the selected path.
        /// </summary>
        ObjectId LeafId { get; }
        /// <summary>
        /// Returns the full path to the leaf object.
        /// </summary>
        [NotNull]
        ObjectId[] FullPath { get; }
        /// <summary>
        /// Returns the full path to the leaf object. The path returned does not include the leaf object.
        /// </summary>
        [NotNull]
        ObjectId[] Path { get; }
        /// <summary>
        /// Retrieves a transformation matrix of the selected <see cref="IDbCompoundObjectId"/>.
        /// </summary>
        CadMatrix3D Transform{ get; }
        /// <summary>
        /// Makes this path object an empty path
        /// </summary>
        void SetEmpty();
        /// <summary>
        /// Makes this paths object a path comprised of one Id object.
        /// </summary>
        void Set(ObjectId id, [CanBeNull] CadDatabaseCookie database = default);

        /// <summary>
        /// Makes this paths object a copy of the given compound object id.
        /// </summary>
        /// <param name="compoundObjectId">compound object id</param>
        /// <param name="database">database cookie</param>
        void Set([NotNull] IDbCompoundObjectId compoundObjectId, [CanBeNull] CadDatabaseCookie database = default);

        /// <summary>
        /// Makes this path object a path to the given id through the given path
        /// </summary>
        void Set(ObjectId id, [NotNull] ObjectId[] path, [CanBeNull] CadDatabaseCookie database = default);

        /// <summary>
        /// Makes this path object an id and full path
        /// </summary>
        /// <param name="fullPath"></param>
        /// <param name="database"></param>
        void SetFullPath([NotNull] ObjectId[] fullPath, [CanBeNull] CadDatabaseCookie database = default);

        /// <summary>
        /// Returns whether this path object is empty
        /// </summary>
        bool IsEmpty();

        /// <summary>
        /// Returns whether this path object is valid
        /// </summary>
        bool IsValid(int validityCheckingLevel = 1);

        /// <summary>
        /// Returns whether this path object is on an external database
        /// </summary>
        bool IsExternal();
        /// <summary>
        /// Returns whether this path object reduces to only one object.
        /// </summary>
        bool IsSimpleObjectId();
        /// <summary>
        /// Remaps this path object using the provided <see cref="DbIdMappingCookie"/>.
        /// </summary>
        /// <param name="idMap"><see cref="CadDatabaseCookie"/> id map to use to update this <see cref="IDbCompoundObjectId"/></param>
        bool Remap([NotNull] DbIdMappingCookie idMap);
    }
}
