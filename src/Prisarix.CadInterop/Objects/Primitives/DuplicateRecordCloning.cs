/*
 * Ways to handle duplicate records, passed to WblockCloneObjects; NotApplicable is zero.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public enum DuplicateRecordCloning
{
    NotApplicable,
    Ignore,
    Replace,
    XrefMangleName,
    MangleName,
    UnmangleName
}
