/*
 * Handler signature for unhandled-exception events, with a non-null sender and non-null arguments.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop;

[PublicAPI]
public delegate void CadUnhandledExceptionEventHandler(
    [NotNull] object sender,
    [NotNull] CadUnhandledExceptionEventArgs eventArgs);
