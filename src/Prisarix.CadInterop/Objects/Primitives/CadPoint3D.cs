using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

/// <summary>
/// Точка в пространстве
/// </summary>
[PublicAPI]
public readonly struct CadPoint3D : IEquatable<CadPoint3D>
{
    /// <summary>
    /// Пустая точка
    /// </summary>
    public static CadPoint3D Zero { get; } = new CadPoint3D(0, 0, 0);

    /// <summary>
    /// Минимально возможная точка
    /// </summary>
    public static CadPoint3D Min { get; } = new CadPoint3D(double.MinValue, double.MinValue, double.MinValue);

    /// <summary>
    /// Максимально возможная точка
    /// </summary>
    public static CadPoint3D Max { get; } = new CadPoint3D(double.MaxValue, double.MaxValue, double.MaxValue);
    
    /// <summary>
    /// Создаёт точку
    /// </summary>
    /// <param name="x">Координата по оси X</param>
    /// <param name="y">Координата по оси Y</param>
    /// <param name="z">Координата по оси Z</param>
    public CadPoint3D(double x, double y, double z)
    {
        // Min above uses double.MinValue, the most negative finite double, not the smallest
        // positive one. Arithmetic on Min or Max overflows quickly: Max.X * 2 is positive
        // infinity.
        X = x;
        Y = y;
        Z = z;
    }

    /// <summary>
    /// Координата по оси X
    /// </summary>
    public double X { get; }

    /// <summary>
    /// Координата по оси Y
    /// </summary>
    public double Y { get; }

    /// <summary>
    /// Координата по оси Z
    /// </summary>
    public double Z { get; }

    /// <inheritdoc />
    public override string ToString()
    {
        // Formatting follows the current culture, so the decimal separator can be a comma, as in
        // "X: 1,5, Y: 2, Z: 0".
        return string.Format("X: {0}, Y: {1}, Z: {2}", X, Y, Z);
    }

    /// <inheritdoc />
    public bool Equals(CadPoint3D other)
    {
        // Exact comparison: (0.1 + 0.2, 0, 0) is not equal to (0.3, 0, 0), while NaN coordinates
        // still compare equal to themselves.
        return X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        return obj is CadPoint3D point && Equals(point);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Hashes the same three coordinates that Equals compares, keeping hash and equality
        // consistent.
        return HashCode.Combine(X, Y, Z);
    }

    /// <inheritdoc />
    public static bool operator ==(CadPoint3D left, CadPoint3D right)
    {
        return left.Equals(right);
    }

    /// <inheritdoc />
    public static bool operator !=(CadPoint3D left, CadPoint3D right)
    {
        return !(left == right);
    }
}
