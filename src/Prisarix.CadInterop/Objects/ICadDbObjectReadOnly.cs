/*
 * Query side of a database object on top of IGiDrawable: database, owner, handle, extension
 * dictionary, state flags and reactors, plus AssertReadEnabled and AssertNotifyEnabled, which
 * return nothing.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ObjectReactors;

namespace Prisarix.CadInterop.Objects;

[PublicAPI]
public interface ICadDbObjectReadOnly : IGiDrawable
{
    [NotNull]
    CadDatabaseCookie GetDatabase();

    ObjectId OwnerId();

    DbHandle Handle();

    ObjectId ExtensionDictionary();

    bool IsEraseStatusToggled();
    bool IsErased();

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
    bool IsAProxy();

    void AssertReadEnabled();
    void AssertNotifyEnabled();

    bool HasPersistentReactor(ObjectId objId);

    /// <summary>
    /// The array and each item are marked never null, so no reactors means an empty array.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    IDbObjectReactor[] Reactors();

    bool IsAcDbObjectIdsInFlux();
}
