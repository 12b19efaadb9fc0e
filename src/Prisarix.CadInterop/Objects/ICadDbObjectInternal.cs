/*
 * Internal open-state tracking: whether an object is open, how many opens it holds, and a
 * notification that it was opened.
 */
namespace Prisarix.CadInterop.Objects;

internal interface ICadDbObjectInternal
{
    bool IsOpen { get; }
    int OpenCount { get; }
    void WasOpened();
}
