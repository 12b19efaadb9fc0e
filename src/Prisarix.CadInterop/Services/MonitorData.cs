using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services;

/// <summary>
///     Contains captured point properties
/// </summary>
[PublicAPI]
public readonly struct MonitorData
{
    private readonly CadPoint3D _osnappedPoint;

    /// <summary>
    ///     Initializes the new instance of <see cref="MonitorData" />
    /// </summary>
    public MonitorData(PointHistory pointHistory, CadPoint3D osnappedPoint, [NotNull] IReadOnlyList<ObjectId> pickedEntities)
    {
        Guard.ThrowIf.Argument.IsNull(pickedEntities);

        PointHistory = pointHistory;
        _osnappedPoint = osnappedPoint;
        PickedEntities = pickedEntities;
    }

    /// <summary>
    ///     Point origin
    /// </summary>
    public PointHistory PointHistory { get; }

    /// <summary>
    ///     Point selected entities
    /// </summary>
    [NotNull]
    public IReadOnlyList<ObjectId> PickedEntities { get; }

    /// <summary>
    ///     Attempts to retrieve an osnapped point, if the OSNAP was executed when selecting point
    /// </summary>
    /// <param name="osnappedPoint">Osnapped point</param>
    /// <returns>true, if the osnapped point is available, otherwise false</returns>
    [MustUseReturnValue]
    public bool TryGetOsnappedPointIfSnaped(out CadPoint3D osnappedPoint)
    {
        osnappedPoint = default;

        if (PointHistory.HasFlag(PointHistory.Gripped))
        {
            return false;
        }

        if (PointHistory.HasFlag(PointHistory.Osnapped))
        {
            osnappedPoint = _osnappedPoint;
            return true;
        }

        return false;
    }
}
