/*
 * Declares an object that ties one dimension, by its id, to point references on geometry. Each
 * reference is selected by a point type index and carries its own association flag. The object
 * also hooks into reactors and can push updates to the dimension.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbDimAssoc : ICadDbObject
{
    ObjectId DimObjId { get; set; }

    int AssocFlag { get; set; }

    void SetAssocFlag(int ptType, bool value);

    bool GetAssocFlag(int ptType);

    /// <summary>
    /// The ptType index chosen here is the same key that PointRef, RemovePointRef, SetAssocFlag and
    /// GetAssocFlag take, so they all address the same dimension point.
    /// </summary>
    void SetPointRef(int ptType, [NotNull] IDbPointRef pointRef);

    [NotNull]
    IDbPointRef PointRef(int ptType);

    void SetRotatedDimType(RotatedDimType dimType);

    RotatedDimType RotatedDimType();

    void AddToPointRefReactor();

    void AddToDimensionReactor(bool isAdd = true);

    void RemovePointRef(int ptType);

    void UpdateDimension(bool update = true, bool skipReactors = false);

    void RemoveAssociativity(bool force = true);

    bool IsTransSpatial();

    void SetTransSpatial(bool value);

    void StartCmdWatcher();

    ObjectId Post(ObjectId dimId, bool isActive = true);

    [NotNull]
    ObjectId[] GetDimAssocGeomIds();

    bool IsAllGeomErased();
}
