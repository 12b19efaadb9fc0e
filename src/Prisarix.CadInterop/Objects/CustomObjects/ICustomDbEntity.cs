/*
 * Adds no members; it joins ICustomDbObject with ICadDbEntity in one type.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.CustomObjects;

[PublicAPI]
public interface ICustomDbEntity : ICustomDbObject, ICadDbEntity
{
}
