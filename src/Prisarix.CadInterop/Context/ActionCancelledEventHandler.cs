/*
 * Signature for handlers of a cancelled action; the argument is marked never null, so a handler
 * needs no null check.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Context;

[PublicAPI]
public delegate void ActionCancelledEventHandler(
    [NotNull] ActionCancelledEventArgs eventArgs);
