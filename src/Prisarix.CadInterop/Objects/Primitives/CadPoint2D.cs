using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

/// <summary>
/// Точка на плоскости
/// </summary>
[PublicAPI]
public readonly struct CadPoint2D : IEquatable<CadPoint2D>
{
    /// <summary>
    /// Пустая точка
    /// </summary>
    public static CadPoint2D Zero { get; } = new CadPoint2D(0, 0);

    /// <summary>
    /// Создаёт точку
    /// </summary>
    /// <param name="x">Координата по оси X</param>
    /// <param name="y">Координата по оси Y</param>
    public CadPoint2D(double x, double y)
    {
        X = x;
        Y = y;
    }

    /// <summary>
    /// Координата по оси X
    /// </summary>
    public double X { get; }

    /// <summary>
    /// Координата по оси Y
    /// </summary>
    public double Y { get; }

    /// <inheritdoc />
    public override string ToString()
    {
        // string.Format uses the current culture, so under ru-RU the point (1.5, 2) prints as "X:
        // 1,5, Y: 2". Parsing this text with invariant rules would misread it.
        return string.Format("X: {0}, Y: {1}", X, Y);
    }

    /// <inheritdoc />
    public bool Equals(CadPoint2D other)
    {
        // double.Equals compares exactly, so (0.1 + 0.2, 0) is not equal to (0.3, 0). Unlike the
        // double == operator, it treats NaN as equal to NaN, so a point with NaN coordinates
        // equals itself.
        return X.Equals(other.X) && Y.Equals(other.Y);
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        return obj is CadPoint2D point && Equals(point);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return HashCode.Combine(X, Y);
    }

    /// <inheritdoc />
    public static bool operator ==(CadPoint2D left, CadPoint2D right)
    {
        return left.Equals(right);
    }

    /// <inheritdoc />
    public static bool operator !=(CadPoint2D left, CadPoint2D right)
    {
        // Defined through ==, so both operators always agree with Equals.
        return !(left == right);
    }
}
