/*
 * Callbacks that bracket two spans in pairs: time inside client code (entered and exited) and time
 * spent waiting for user input (started and finished).
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Diagnostics;

[PublicAPI]
public interface IClientCodeObserver
{
    void ClientCodeEntered();
    void ClientCodeExited();
    void UserInputWaitStarted();
    void UserInputWaitFinished();
}
