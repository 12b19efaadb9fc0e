/*
 * Internal contract for any type that exposes its native object wrapper, marked never null.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface INativeObjectHolder
{
    [NotNull]
    INativeObjectWrapper NativeObject { get; }
}
