/*
 * Opens a database object by ObjectId in an OpenMode as type T; by the contract annotations, true
 * comes with a non-null object and false may leave it null. The shorter overload has no flag for
 * opening erased objects.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    interface IOpenCadObjectService
    {
        [MustUseReturnValue]
        [ContractAnnotation("=> false; => true, openedObject:notnull")]
        bool TryOpen<T>(ObjectId id, OpenMode mode, bool openErasedOne, [CanBeNull] out T openedObject)
            where T : ICadDbObject;

        [MustUseReturnValue]
        [ContractAnnotation("=> false; => true, openedObject:notnull")]
        bool TryOpen<T>(ObjectId id, OpenMode mode, [CanBeNull] out T openedObject)
            where T : ICadDbObject;
    }
}
