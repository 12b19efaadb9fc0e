/*
 * Internal factory creating an IJig of T; the result is marked must-use and is disposable, so the
 * caller owns its disposal.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects;

namespace Prisarix.CadInterop.Jiging;

[UsedImplicitly]
internal interface IJigFactory
{
    [MustUseReturnValue, NotNull]
    IJig<T> Create<T>() where T : class, ICadDbEntity;
}
