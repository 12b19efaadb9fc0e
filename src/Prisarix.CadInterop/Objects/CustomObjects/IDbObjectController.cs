using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.CustomObjects;

internal interface IDbObjectController : INativeObjectHolder
{
    ObjectId ObjectId { get; }

    bool IsOpen { get; }
    int OpenCount { get; }

    [NotNull]
    CadDatabaseCookie GetDatabase();

    void WasOpened();
    void Close();

    ObjectId OwnerId();

    void AssertReadEnabled();

    [UsedImplicitly]
    void AssertWriteEnabled(bool autoUndo = true, bool recordModified = true);

    void Erase(bool erasing);
    bool IsErased();

    [UsedImplicitly]
    bool TryDisableUndoRecording(bool disable);

    bool IsAProxy();
}
