using Prisarix.CadInterop.Objects.Primitives.Entries;
using Prisarix.CadInterop.Objects.Primitives.PlotSettings;
using Prisarix.CadInterop.Reactors.DatabaseReactors;
using JetBrains.Annotations;
using System.Collections.Generic;

namespace Prisarix.CadInterop.Objects.Primitives;

/// <summary>
/// No access modifier, so the interface is internal. It adds write operations to the read-only
/// view.
/// </summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
interface ICadDatabase : ICadDatabaseReadOnly
{
    /// <summary>
    /// Keep the result. Discarding it is flagged by the attribute.
    /// </summary>
    [MustUseReturnValue]
    [NotNull]
    CadDbEntryBase<T> NewEntry<T>()
        where T : class, ICadDbObject;

    [MustUseReturnValue]
    double GetLtScale();

    void SetLtScale(double value);

    /// <summary>
    /// Purge the objects not referenced in the drawing.
    /// </summary>
    [NotNull]
    ObjectId[] Purge();

    void SaveAs([NotNull] string fileName);

    /// <summary>
    /// Counts the number of hard objects referenced by an
    /// object ID, recursively until there are no new objects found.
    /// </summary>
    int CountHardReferences([NotNull] ObjectId[] ids);

    [NotNull]
    string ClassDxfName([NotNull] CadObjectDescriptor @class);

    /// <summary>
    /// Closes the input file and releases all system resources that belong to
    /// an input file.
    /// </summary>
    /// <param name="bCloseFile">
    /// Specifies whether the input file is to be closed.  This can be
    /// <c>true</c> or <c>false</c> with the default being <c>false</c>.
    /// </param>
    void CloseInput(bool bCloseFile = false);

    /// <summary>
    /// Each overload returns a database: one from chosen objects plus a base point, one from a
    /// single block, and one from the whole drawing.
    /// </summary>
    [NotNull]
    ICadDatabase Wblock([NotNull] ObjectId[] outObjIds, CadPoint3D basePoint);

    [NotNull]
    ICadDatabase Wblock(ObjectId blockId);

    [NotNull]
    ICadDatabase Wblock();

    /// <summary>
    /// Inserts the passed-in database as a block definition into the current
    /// database.
    /// </summary>
    ObjectId Insert(
        [NotNull] string pBlockName,
        [NotNull] ICadDatabase pDb,
        bool preserveSourceDatabase = true);

    /// <summary>
    /// Inserts the passed in database as an anonymous block in the model space 
    /// of the current database. 
    /// </summary>
    void Insert(CadMatrix3D xform, [NotNull] ICadDatabase pDb, bool preserveSourceDatabase = true);

    /// <summary>
    /// Inserts the passed in database as a block definition into the current
    /// database.
    /// </summary>
    ObjectId Insert(
        [NotNull] string pSourceBlockName,
        [NotNull] string pDestinationBlockName,
        ICadDatabase pDb,
        bool preserveSourceDatabase = true);

    /// <summary>
    /// deferXlation defaults to false. sortByDrawOrder has no default, so every caller must choose
    /// it.
    /// </summary>
    void DeepCloneObjects(
        [NotNull] IReadOnlyList<ObjectId> objectIds,
        ObjectId owner,
        ICadDatabase destinationDatabase,
        bool sortByDrawOrder,
        bool deferXlation = false);

    /// <summary>
    /// Unlike DeepCloneObjects, this also takes a DuplicateRecordCloning rule.
    /// </summary>
    void WblockCloneObjects(
        [NotNull] IReadOnlyList<ObjectId> objectIds,
        ObjectId owner,
        ICadDatabase destinationDatabase,
        DuplicateRecordCloning duplicateRecordCloning,
        bool sortByDrawOrder,
        bool deferXlation = false);

    /// <summary>
    /// Keep the result. It is the id mapping of the aborted clone.
    /// </summary>
    [MustUseReturnValue]
    [NotNull]
    IDbIdMapping AbortDeepClone();

    void Audit([NotNull] IDbAuditInfo pInfo);

    void RestoreOriginalXrefSymbols();

    void RestoreForwardingXrefSymbols();

    /// <summary>
    /// pBmp is a native pointer-sized value.
    /// </summary>
    void SetThumbnailBitmap(nint pBmp);

    void SetRetainOriginalThumbnailBitmap(bool retain);

    bool SetSecurityParams(SecurityParams secParams, bool bSetDbMod = true);

    void ResetTimes();

    /// <summary>
    /// Cloning dimstyle data from the passed-in dimstyle record.
    /// </summary>
    void SetDimstyleData([NotNull] IDbDimStyleTableRecord pRec);

    /// <summary>
    /// Takes an id instead of the record itself.
    /// </summary>
    void SetDimstyleData(ObjectId id);

    void UpdateExt(bool doBestFit = false);

    bool TryLoadLineTypeFile([NotNull] string lineTypeName, [NotNull] string filename);

    void SetTablestyle(ObjectId objId);

    void SetMLeaderstyle(ObjectId objId);

    void SetDetailViewStyle(ObjectId objectId);

    /// <summary>
    /// Sets the section view style for the active viewport in the Ac3dSection object.
    /// </summary>
    void SetSectionViewStyle(ObjectId objectId);

    /// <summary>
    /// Sets the visual style in the database.
    /// </summary>
    void SetVisualStyle(DatabaseVisualStyle style);

    /// <summary>
    /// Reports its outcome only through the returned bool.
    /// </summary>
    bool TryDisableUndoRecording(bool disable);

    /// <summary>
    /// Sorts a series of entities according to their order of appearance in the database.
    /// </summary>
    void SortByDrawOrder([NotNull] ObjectId[] ids);

    /// <summary>
    /// Inserts the passed-in DWG file as an external reference block into the current
    /// database.
    /// </summary>
    ObjectId InsertDwgAsBlockViaXref(
        [NotNull] string pathName,
        [NotNull] string blockName,
        bool mergeSymbolsWithSameNames);

    bool IsValidSymbolName([NotNull] string name);

    /// <summary>
    /// Returns the repaired name as a new string. The argument itself is left as it is, because
    /// strings are immutable.
    /// </summary>
    [NotNull]
    string RepairSymbolName([NotNull] string name);
}
