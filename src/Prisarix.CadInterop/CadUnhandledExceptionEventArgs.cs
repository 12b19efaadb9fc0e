/*
 * Event arguments for an unhandled exception that add a settable IsHandled flag, which starts as
 * false.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop;

[PublicAPI]
public sealed class CadUnhandledExceptionEventArgs : UnhandledExceptionEventArgs
{
    internal CadUnhandledExceptionEventArgs ([NotNull] object exception, bool isTerminating)
        : base (exception, isTerminating)
    {
        // The base constructor runs before this check, so a null exception reaches the base class
        // before it is rejected here.
        Guard
            .ThrowIf
            .Argument
            .IsNull (exception, nameof (exception));
    }

    public bool IsHandled { get; set; }
}
