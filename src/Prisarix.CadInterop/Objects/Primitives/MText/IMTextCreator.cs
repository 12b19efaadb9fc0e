/*
 * TryCreate is marked CanBeNull, so callers must check the returned cookie for null.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.MText;

[PublicAPI]
public interface IMTextCreator
{
    [CanBeNull]
    MTextCookie TryCreate([NotNull] MTextData textData);
}
