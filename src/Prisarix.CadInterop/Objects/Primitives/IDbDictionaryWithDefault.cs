/*
 * Extends the dictionary with a settable default entry id and a query for the maintenance release
 * in which an object first appeared.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbDictionaryWithDefault : IDbDictionary
{
    ObjectId DefaultId { get; set; }
    void GetObjectBirthVersion(DbDwgVersion ver, out MaintenanceReleaseVersion maintVer);
}
