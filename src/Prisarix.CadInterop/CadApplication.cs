/*
 * Exposes a static unhandled-exception event and raises it so that subscribers can mark a CAD
 * exception as handled. The caller learns the outcome from the returned flag.
 */
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using System;
// ReSharper disable AccessToStaticMemberViaDerivedType

namespace Prisarix.CadInterop
{
    internal static class CadApplication
    {
        [CanBeNull]
        internal static event CadUnhandledExceptionEventHandler UnhandledException;

        [MustUseReturnValue]
        internal static bool OnUnhandledException([NotNull] object sender, [NotNull] Exception exception)
        {
            ThrowIf.Argument.IsNull(sender, nameof(sender));
            ThrowIf.Argument.IsNull(exception, nameof(exception));

            var argument = new CadUnhandledExceptionEventArgs(exception, false);

            UnhandledException?.Invoke(sender, argument);

            // With no subscribers the ?. skips the call, and the flag keeps the value it was
            // constructed with.
            return argument.IsHandled;
        }
    }
}
