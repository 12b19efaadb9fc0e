/*
 * Names the two kinds of session command, with implicit values Session = 0 and SessionPickset = 1.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Commands;

[PublicAPI]
public enum SessionCadCommandType
{
    Session,
    SessionPickset
}
