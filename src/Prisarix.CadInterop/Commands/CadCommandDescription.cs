/*
 * Dictionary key that names a command by the Group and Name copied once from an ICadCommand.
 * Equality and hashing use only these two strings.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Commands;

[UsedImplicitly]
internal sealed class CadCommandDescription
{
	internal CadCommandDescription([NotNull] ICadCommand command)
	{
		Guard.ThrowIf.Argument.IsNull(command);

		Group = command.Group;
		Name = command.Name;
	}

	[NotNull]
	internal string Group { get; }
	[NotNull]
	internal string Name { get; }

	public override bool Equals(object obj)
	{
		if (obj is null)
			return false;

		if (ReferenceEquals(this, obj))
			return true;

		return obj is CadCommandDescription other && Equals(other);
	}

	private bool Equals([NotNull] CadCommandDescription other) => string.Equals(Group, other.Group) && string.Equals(Name, other.Name);

	/// <summary>
	/// Multiplying by 397 before the XOR means that swapping Group and Name usually changes the
	/// hash instead of cancelling out.
	/// </summary>
	public override int GetHashCode() => (Group.GetHashCode() * 397) ^ Name.GetHashCode();
}
