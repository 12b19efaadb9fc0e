/*
 * Write side of a database object on top of ICadDbObjectReadOnly: ownership, extension dictionary,
 * open mode, close, erase, identity handover and undo control.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects;

[PublicAPI]
public interface ICadDbObject : ICadDbObjectReadOnly
{
    void SetOwnerId(ObjectId objId);

    void CreateExtensionDictionary();
    void ReleaseExtensionDictionary();

    void UpgradeOpen();
    void DowngradeOpen();

    void Close();

    /// <summary>
    /// Erase() with no argument passes true.
    /// </summary>
    void Erase(bool erasing = true);

    /// <summary>
    /// Keeps XData and the extension dictionary by default, while SwapIdWith swaps neither unless
    /// asked.
    /// </summary>
    void HandOverTo(
        [NotNull] ICadDbObject newObject,
        bool keepXData = true,
        bool keepExtDict = true);

    void SwapIdWith(ObjectId otherId,
        bool swapXData = false,
        bool swapExtDict = false);

    void AssertWriteEnabled(
        bool autoUndo = true,
        bool recordModified = true);

    /// <summary>
    /// Returns an UndoRecordingCookie marked never null.
    /// </summary>
    [NotNull]
    UndoRecordingCookie DisableUndoRecording();

    [NotNull]
    IDbFiler UndoFiler();

    void SetOdDbObjectIdsInFlux();

    bool HasSaveVersionOverride();

    void SetHasSaveVersionOverride(bool bSetIt);
}
