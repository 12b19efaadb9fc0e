/*
 * Public sequence of ObjectId values that adds nothing to IEnumerable<ObjectId>.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbObjectEnumerable : IEnumerable<ObjectId>
{
}
