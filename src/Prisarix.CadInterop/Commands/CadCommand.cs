/*
 * An immutable command description holding a group, a name and a description, each of which must
 * be non-null at construction.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Commands;

[PublicAPI]
public class CadCommand : ICadCommand
{
	public CadCommand([NotNull] string group,
					  [NotNull] string name,
					  [NotNull] string description)
	{
		// The checks run in reverse parameter order, so when several arguments are null the
		// description is reported first.
		Guard.ThrowIf.Argument.IsNull(description);
		Guard.ThrowIf.Argument.IsNull(name);
		Guard.ThrowIf.Argument.IsNull(group);

		Group = group;
		Name = name;
		Description = description;
	}

	public string Group { get; }
	public string Name { get; }
	public string Description { get; }
}
