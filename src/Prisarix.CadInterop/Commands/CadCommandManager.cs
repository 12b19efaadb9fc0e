/*
 * A public ref struct that fronts the internal command manager. Every method forwards straight to
 * the wrapped ICadCommandManager. Because it is a ref struct, it cannot be boxed or kept on the
 * heap, so it lives only on the stack of the code using it.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Commands;

[PublicAPI]
public readonly ref struct CadCommandManager
{
	[NotNull]
	private readonly ICadCommandManager _cadCommandManager;

	internal CadCommandManager([NotNull] ICadCommandManager cadCommandManager)
	{
		Guard.ThrowIf.Argument.IsNull(cadCommandManager);
		_cadCommandManager = cadCommandManager;
	}

	/// <exception cref="ObjectDisposedException"/>
	/// <exception cref="ArgumentNullException"/>
	public void AddCadCommand([NotNull] SessionCadCommand command) => _cadCommandManager.AddCadCommand(command);

	/// <exception cref="ObjectDisposedException"/>
	/// <exception cref="ArgumentNullException"/>
	public void AddCadCommand([NotNull] ModalCadCommand command) => _cadCommandManager.AddCadCommand(command);

	/// <exception cref="ObjectDisposedException"/>
	/// <exception cref="ArgumentNullException"/>
	/// <exception cref="Exception"/>
	public void RemoveCadCommand([NotNull] ICadCommand command) => _cadCommandManager.RemoveCadCommand(command);

	/// <exception cref="ObjectDisposedException"/>
	public void Reinit() => _cadCommandManager.Reinit();

	/// <summary>
	/// Releases nothing. It lets code in this assembly put the ref struct in a using statement
	/// through pattern-based Dispose.
	/// </summary>
	internal void Dispose()
	{
	}
}
