/*
 * Read-only view of a drawing database: its Id, the object ids of its symbol tables, dictionaries
 * and default records, version and save counts, timestamps, current style ids and manager objects.
 * ICadDatabase extends it, so getters here pair with setters there, for example Tablestyle with
 * SetTablestyle and GetVisualStyle with SetVisualStyle. Apart from reactor registration and
 * SaveSnapshotToBMP, every member returns a value and takes no arguments.
 */
using Prisarix.CadInterop.Reactors.DatabaseReactors;
using Prisarix.CadInterop.Services;
using JetBrains.Annotations;
using System;

namespace Prisarix.CadInterop.Objects.Primitives;

interface ICadDatabaseReadOnly
{
    [NotNull]
    CadDatabaseId Id { get; }

    ObjectId GetDbBlockTableId();

    ObjectId GetCurrentSpaceId();

    ObjectId GetCurrentTextStyleId();

    ObjectId GetLayerTableId();

    ObjectId GetTextStyleTableId();

    ObjectId GetLineTypeTableId();

    ObjectId GetLineTypeContinuousId();

    ObjectId GetViewTableId();

    ObjectId GetUCSTableId();

    ObjectId GetViewportTableId();

    ObjectId GetRegAppTableId();

    ObjectId GetDimStyleTableId();

    ObjectId GetMlStyleDictionaryId();

    ObjectId GetGroupDictionaryId();

    ObjectId GetLayoutDictionaryId();

    ObjectId GetPlotStyleNameDictionaryId();

    ObjectId GetMaterialDictionaryId();

    ObjectId GetVisualStyleDictionaryId();

    ObjectId GetColorDictionaryId();

    ObjectId GetScaleListDictionaryId();

    ObjectId GetNamedObjectsDictionaryId();

    ObjectId ActiveViewportId();

    ObjectId GetSectionManager();

    ObjectId LayerZero();

    ObjectId GlobalMaterial();

    ObjectId ByLayerMaterial();

    ObjectId ByBlockMaterial();

    int ApproxNumObjects();

    int NumberOfSaves();

    DbDwgVersion LastSavedAsVersion();

    DbDwgVersion OriginalFileVersion();

    DbDwgVersion OriginalFileSavedByVersion();

    /// <summary>
    /// UsedImplicitly tells JetBrains analyzers that these members have callers they cannot see.
    /// RemoveDatabaseReactor is the counterpart that unregisters a reactor.
    /// </summary>
    [UsedImplicitly]
    void AddDatabaseReactor([NotNull] IDatabaseReactor databaseReactor);

    [UsedImplicitly]
    void RemoveDatabaseReactor([NotNull] IDatabaseReactor databaseReactor);

    /// <summary>
    /// Returns the dependency manager associated with the database.
    /// </summary>
    [NotNull]
    IFileDependencyManager FileDependencyManager();

    ObjectId XrefBlockId();

    /// <summary>
    /// Returns a raw native handle as nint; ICadDatabase.SetThumbnailBitmap takes the same kind of
    /// value.
    /// </summary>
    nint ThumbnailBitmap();

    bool RetainOriginalThumbnailBitmap();

    bool IsEmr();

    DateTime Tdcreate();

    DateTime Tdupdate();

    DateTime Tducreate();

    DateTime Tduupdate();

    DbHandle Handseed();

    /// <summary>
    /// Counterpart of ICadDatabase.SetDimstyleData, which has overloads for a record and for an
    /// ObjectId.
    /// </summary>
    [NotNull]
    IDbDimStyleTableRecord GetDimstyleData();

    [NotNull]
    string GetFilename();

    bool IsPartiallyOpened();

    [NotNull]
    IDbLayerStateManager GetLayerStateManager();

    [NotNull]
    IDbObjectContextManager ObjectContextManager();

    ObjectId Tablestyle();

    ObjectId MleaderStyleDictionaryId();

    ObjectId Mleaderstyle();

    ObjectId GetDetailViewStyleDictionaryId();

    ObjectId DetailViewStyle();

    ObjectId GetSectionViewStyleDictionaryId();

    ObjectId SectionViewStyle();

    DatabaseVisualStyle GetVisualStyle();

    /// <summary>
    /// Takes an output path plus a width and height in pixels, and returns nothing.
    /// </summary>
    [UsedImplicitly]
    void SaveSnapshotToBMP([NotNull] string bmpPath, int bmpWidth, int bmpHeight);
}
