/*
 * Internal object controller that flattens into one surface the open-state members of
 * ICadDbObjectInternal, the queries of ICadDbObjectReadOnly, the edits of ICadDbObject and the
 * drawable members of IGiDrawable, plus the native object wrapper from INativeObjectHolder.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ObjectReactors;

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

    /// <summary>
    /// Erase has no default here, whereas ICadDbObject.Erase defaults erasing to true.
    /// </summary>
    void Erase(bool erasing);
    bool IsErased();

    /// <summary>
    /// Returns a bool, whereas ICadDbObject.DisableUndoRecording takes no argument and returns an
    /// UndoRecordingCookie.
    /// </summary>
    [UsedImplicitly]
    bool TryDisableUndoRecording(bool disable);

    bool IsAProxy();

    DbHandle Handle();

    ObjectId ExtensionDictionary();

    bool IsEraseStatusToggled();

    bool IsReadEnabled();
    bool IsWriteEnabled();
    bool IsNotifyEnabled();

    bool IsModified();
    bool IsModifiedXData();
    bool IsModifiedGraphics();
    bool IsNewObject();
    bool IsNotifying();
    bool IsUndoing();
    bool IsCanceling();
    bool IsReallyClosing();
    bool IsTransactionResident();

    void AssertNotifyEnabled();

    bool HasPersistentReactor(ObjectId objId);

    [NotNull, ItemNotNull]
    IDbObjectReactor[] Reactors();

    bool IsAcDbObjectIdsInFlux();

    void SetOwnerId(ObjectId objId);

    void CreateExtensionDictionary();
    void ReleaseExtensionDictionary();

    void UpgradeOpen();
    void DowngradeOpen();

    /// <summary>
    /// HandOverTo defaults its keep flags to true, while SwapIdWith below defaults its swap flags
    /// to false.
    /// </summary>
    void HandOverTo([NotNull] ICadDbObject newObject, bool keepXData = true, bool keepExtDict = true);

    void SwapIdWith(ObjectId otherId, bool swapXData = false, bool swapExtDict = false);

    [NotNull]
    IDbFiler UndoFiler();

    void SetOdDbObjectIdsInFlux();

    bool HasSaveVersionOverride();
    void SetHasSaveVersionOverride(bool bSetIt);

    bool IsPersistent { get; }
    DrawableType DrawableType { get; }

    [NotNull]
    IGsNode GsNode { get; set; }

    int SetAttributes([NotNull] IGiDrawableTraits traits);

    ushort ViewportDrawLogicalFlags([NotNull] IGiViewportDraw viewportDraw);
}
