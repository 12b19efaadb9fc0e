using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

/// <summary>
/// Матрица преобразования координат
/// </summary>
[PublicAPI]
public struct CadMatrix3D : IEquatable<CadMatrix3D>
{
    /// <summary>
    /// Создаёт матрицу
    /// </summary>
    public CadMatrix3D(CadPoint3D origin, CadVector3D xAxis, CadVector3D yAxis, CadVector3D zAxis)
    {
        // The axes are stored as given. Nothing checks that they are unit length or mutually
        // perpendicular, and default(CadMatrix3D) has all three axes zero.
        Origin = origin;
        XAxis  = xAxis;
        YAxis  = yAxis;
        ZAxis  = zAxis;
    }

    /// <summary>
    /// Начало координат
    /// </summary>
    public CadPoint3D Origin { get; }

    /// <summary>
    /// Ось X матрицы
    /// </summary>
    public CadVector3D XAxis { get; }

    /// <summary>
    /// Ось Y матрицы
    /// </summary>
    public CadVector3D YAxis { get; }

    /// <summary>
    /// Ось Z матрицы
    /// </summary>
    public CadVector3D ZAxis { get; }

    /// <inheritdoc />
    public bool Equals(CadMatrix3D other)
    {
        // Equality is exact per component, so matrices that differ only by rounding error compare
        // unequal. No == operator is declared, so == between two matrices does not compile.
        return Origin.Equals(other.Origin) && XAxis.Equals(other.XAxis) && YAxis.Equals(other.YAxis) && ZAxis.Equals(other.ZAxis);
    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        return obj is CadMatrix3D matrix && Equals(matrix);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Hashes the same four components that Equals compares, so equal matrices always produce
        // equal hashes.
        return HashCode.Combine(Origin, XAxis, YAxis, ZAxis);
    }
}
