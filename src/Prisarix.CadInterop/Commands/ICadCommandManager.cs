/*
 * The internal contract that the public CadCommandManager forwards to. It has one add overload for
 * session commands and one for modal commands, removal through the shared ICadCommand, and Reinit.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Diagnostics;

namespace Prisarix.CadInterop.Commands;

[UsedImplicitly]
internal interface ICadCommandManager
{
    void AddCadCommand([NotNull] SessionCadCommand command);

    void AddCadCommand([NotNull] ModalCadCommand command);

    void RemoveCadCommand([NotNull] ICadCommand command);

    void Reinit();
}
