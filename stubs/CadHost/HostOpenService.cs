// Stand-in for the CAD program's object opening: opens the in-memory object of an id for read or write.
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace CadHost;

internal sealed class HostOpenService : IOpenCadObjectService
{
    public bool TryOpen<T>(ObjectId id, OpenMode mode, bool openErasedOne, out T openedObject) where T : ICadDbObject
    {
        openedObject = default;
        if (!HostDatabase.TryFind(id, out var item) || item.Erased && !openErasedOne || HostCustomObjects.InstanceOf(item) is not T typed)
            return false;
        if (item.OpenCount > 0 && (mode == OpenMode.ForWrite || item.Mode == OpenMode.ForWrite))
            return false;

        item.Mode = mode;
        item.OpenCount++;
        openedObject = typed;
        return true;
    }

    public bool TryOpen<T>(ObjectId id, OpenMode mode, out T openedObject) where T : ICadDbObject =>
        TryOpen(id, mode, false, out openedObject);
}
