/*
 * Command whose action receives only a CadEnvironment and no document. The base constructor
 * validates group, name and description before the action's null check runs.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Commands;

[PublicAPI]
public sealed class SessionCadCommand : CadCommand
{
	public SessionCadCommand([NotNull] string group,
							[NotNull] string name,
							[NotNull] string description,
							SessionCadCommandType type,
							[NotNull] CadEnvironmentAction action)
		: base(group, name, description)
	{
		Guard.ThrowIf.Argument.IsNull(action);

		Type = type;
		Action = action;
	}

	public SessionCadCommandType Type { get; }
	[NotNull]
	public CadEnvironmentAction Action { get; }
}
