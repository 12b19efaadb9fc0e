/*
 * Signature for handlers of a completed action; the argument is marked never null, so a handler
 * needs no null check.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Context;

[PublicAPI]
public delegate void ActionDoneEventHandler([NotNull] ActionDoneEventArgs eventArgs);
