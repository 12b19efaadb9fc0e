/*
 * Command whose action receives a CadEnvironment together with the CadDocumentCookie of the
 * document it runs on. The base constructor handles group, name and description before the action
 * is null-checked.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Commands;

[PublicAPI]
public sealed class ModalCadCommand : CadCommand
{
	public ModalCadCommand([NotNull] string group,
							[NotNull] string name,
							[NotNull] string description,
							ModalCadCommandType type,
							[NotNull] CadEnvironmentAction<CadDocumentCookie> action)
		: base(group, name, description)
	{
		Guard.ThrowIf.Argument.IsNull(action);

		Type = type;
		Action = action;
	}

	public ModalCadCommandType Type { get; }
	[NotNull]
	public CadEnvironmentAction<CadDocumentCookie> Action { get; }
}
