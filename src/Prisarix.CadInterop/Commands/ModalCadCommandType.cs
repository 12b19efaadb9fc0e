/*
 * Command run modes: modal, modal with a pickset, or transparent.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Commands;

[PublicAPI]
public enum ModalCadCommandType
{
    Modal,

    ModalPickset,

    Transparent,
}
