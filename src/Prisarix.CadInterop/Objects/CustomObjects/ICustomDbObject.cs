/*
 * Adds no members to ICadDbObject; it only names a narrower type.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.CustomObjects;

[PublicAPI]
public interface ICustomDbObject : ICadDbObject
{
}
