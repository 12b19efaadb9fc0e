using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

/// <summary>
/// Filer for custom CAD objects.
/// </summary>
[PublicAPI]
public interface IDbFiler
{
    /// <summary>
    /// Reads string value.
    /// </summary>
    /// <remarks>
    /// This method returns <c>false</c> if reading is impossible or has failed.
    /// </remarks>
    /// <param name="value">Value.</param>
    /// <returns>Value indicating whether reading has succeeded.</returns>
    [ContractAnnotation("=> false, value:null; => true, value:notnull")]
    [MustUseReturnValue]
    bool TryReadString(out string value);

    /// <summary>
    /// Writes string.
    /// </summary>
    /// <param name="str">String to write.</param>
    void WriteString([NotNull] string str);

    /// <summary>
    /// Reads 32-bit integer.
    /// </summary>
    /// <remarks>
    /// This method returns <c>false</c> if reading is impossible or has failed.
    /// </remarks>
    /// <param name="value">Value.</param>
    /// <returns>Value indicating whether reading has succeeded.</returns>
    [MustUseReturnValue]
    bool TryReadInt32(out int value);

    /// <summary>
    /// Writes 32-bit integer.
    /// </summary>
    /// <param name="value">Value.</param>
    void WriteInt32(int value);

    /// <summary>
    /// Reads 64-bit integer.
    /// </summary>
    /// <remarks>
    /// This method returns <c>false</c> if reading is impossible or has failed.
    /// </remarks>
    /// <param name="value">Value.</param>
    /// <returns>Value indicating whether reading has succeeded.</returns>
    [MustUseReturnValue]
    bool TryReadInt64(out long value);

    /// <summary>
    /// Writes 64-bit integer.
    /// </summary>
    /// <param name="value">Value.</param>
    void WriteInt64(long value);

    /// <summary>
    /// Reads boolean.
    /// </summary>
    /// <remarks>
    /// This method returns <c>false</c> if reading is impossible or has failed.
    /// </remarks>
    /// <param name="value">Value.</param>
    /// <returns>Value indicating whether reading has succeeded.</returns>
    [MustUseReturnValue]
    bool TryReadBool(out bool value);

    /// <summary>
    /// Writes boolean.
    /// </summary>
    /// <param name="value">Value.</param>
    void WriteBool(bool value);

    /// <summary>
    /// Reads double-precision floating point number.
    /// </summary>
    /// <remarks>
    /// This method returns <c>false</c> if reading is impossible or has failed.
    /// </remarks>
    /// <param name="value">Value.</param>
    /// <returns>Value indicating whether reading has succeeded.</returns>
    [MustUseReturnValue]
    bool TryReadDouble(out double value);

    /// <summary>
    /// Writes double-precision floating point number.
    /// </summary>
    /// <param name="value">Value.</param>
    void WriteDouble(double value);

    /// <summary>
    /// Reads world space point.
    /// </summary>
    /// <remarks>
    /// This method returns <c>false</c> if reading is impossible or has failed.
    /// </remarks>
    /// <param name="value">Value.</param>
    /// <returns>Value indicating whether reading has succeeded.</returns>
    [MustUseReturnValue]
    bool TryReadPoint3D(out CadPoint3D value);

    /// <summary>
    /// Writes world space point.
    /// </summary>
    /// <param name="value">Value.</param>
    void WritePoint3D(CadPoint3D value);

    /// <summary>
    /// Reads world space vector.
    /// </summary>
    /// <remarks>
    /// This method returns <c>false</c> if reading is impossible or has failed.
    /// </remarks>
    /// <param name="value">Value.</param>
    /// <returns>Value indicating whether reading has succeeded.</returns>
    [MustUseReturnValue]
    bool TryReadVector3D(out CadVector3D value);

    /// <summary>
    /// Writes world space vector.
    /// </summary>
    /// <param name="value">Value.</param>
    void WriteVector3D(CadVector3D value);

    /// <summary>
    /// Reads hard pointer.
    /// </summary>
    /// <remarks>
    /// This method returns <c>false</c> if reading is impossible or has failed.
    /// </remarks>
    /// <param name="value">Value.</param>
    /// <returns>Value indicating whether reading has succeeded.</returns>
    [MustUseReturnValue]
    bool TryReadHardPointerId(out ObjectId value);

    /// <summary>
    /// Writes hard pointer.
    /// </summary>
    /// <param name="value">Value.</param>
    void WriteHardPointerId(ObjectId value);

    /// <summary>
    /// Reads soft pointer.
    /// </summary>
    /// <remarks>
    /// This method returns <c>false</c> if reading is impossible or has failed.
    /// </remarks>
    /// <param name="value">Value.</param>
    /// <returns>Value indicating whether reading has succeeded.</returns>
    [MustUseReturnValue]
    bool TryReadSoftPointerId(out ObjectId value);

    /// <summary>
    /// Writes soft pointer.
    /// </summary>
    /// <param name="value">Value.</param>
    void WriteSoftPointerId(ObjectId value);

    /// <summary>
    /// Reads soft or hard pointer.
    /// </summary>
    /// <remarks>
    /// This method returns <c>false</c> if reading is impossible or has failed.
    /// </remarks>
    /// <param name="value">Value.</param>
    /// <returns>Value indicating whether reading has succeeded.</returns>
    [MustUseReturnValue]
    bool TryReadObjectId(out ObjectId value);

    /// <summary>
    /// Writes soft or hard pointer.
    /// </summary>
    /// <param name="value">Value.</param>
    void WriteObjectId(ObjectId value);
}
