/*
 * Stack-only facade over an ICadPaletteManager that checks each public method's reference
 * arguments for null and forwards the call unchanged, returning the implementation's result.
 * Palette sets are created first and yield a PaletteSetId. Palettes are then created inside a set
 * and yield a PaletteId, which the per-palette methods take. As a readonly ref struct it cannot be
 * boxed, stored in a class field or captured by a lambda, so it lives only in the scope that
 * obtained it. The ArgumentException and ObjectDisposedException documented on the methods are not
 * raised by these null checks and would have to come from the implementation.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CadPalettes;

[PublicAPI]
public readonly ref struct CadPaletteManager
{
	/// <summary>
	/// Only the constructor sets this field. Copies of this struct share the same implementation
	/// reference, so any palette state lives there and not in the struct.
	/// </summary>
	[NotNull]
	private readonly ICadPaletteManager _cadPaletteManager;

	/// <summary>
	/// The constructor is internal, so code outside this assembly can only get instances handed out
	/// by this assembly, and a null implementation is refused at once.
	/// </summary>
	internal CadPaletteManager([NotNull] ICadPaletteManager cadPaletteManager)
	{
		Guard.ThrowIf.Argument.IsNull(cadPaletteManager);
		_cadPaletteManager = cadPaletteManager;
	}

	/// <exception cref="ArgumentNullException"></exception>
	/// <exception cref="ArgumentException"></exception>
	/// <exception cref="ObjectDisposedException"></exception>
	[MustUseReturnValue]
	[NotNull]
	public PaletteSetId CreatePaletteSet(Guid guid, [NotNull] string name, [NotNull] CadPaletteSetParameters parameters)
	{
		// guid is a value type and needs no check. name is checked before parameters, so when both
		// are null the exception names name.
		Guard.ThrowIf.Argument.IsNull(name);
		Guard.ThrowIf.Argument.IsNull(parameters);

		return _cadPaletteManager.CreatePaletteSet(guid, name, parameters);
	}

	/// <exception cref="ArgumentNullException"></exception>
	/// <exception cref="ObjectDisposedException"></exception>
	public void Show([NotNull] PaletteSetId paletteSetId)
	{
		Guard.ThrowIf.Argument.IsNull(paletteSetId);
		_cadPaletteManager.Show(paletteSetId);
	}

	/// <exception cref="ArgumentNullException"></exception>
	/// <exception cref="ObjectDisposedException"></exception>
	/// <exception cref="ArgumentException"></exception>
	public void Hide([NotNull] PaletteSetId paletteSetId)
	{
		Guard.ThrowIf.Argument.IsNull(paletteSetId);
		_cadPaletteManager.Hide(paletteSetId);
	}

	/// <exception cref="ObjectDisposedException"></exception>
	/// <exception cref="ArgumentNullException"></exception>
	public void SetDockingMode([NotNull] PaletteSetId paletteSetId, DockingMode mode)
	{
		Guard.ThrowIf.Argument.IsNull(paletteSetId);
		_cadPaletteManager.SetDockingMode(paletteSetId, mode);
	}

	/// <exception cref="ObjectDisposedException"></exception>
	/// <exception cref="ArgumentNullException"></exception>
	public void RestoreControlBar([NotNull] PaletteSetId paletteSetId, PaletteSetPreferredOrientation orientation, [NotNull] CadPaletteRect paletteRect)
	{
		// Both references are checked before anything is forwarded. orientation is an enum and is
		// passed through without any range check.
		Guard.ThrowIf.Argument.IsNull(paletteSetId);
		Guard.ThrowIf.Argument.IsNull(paletteRect);

		_cadPaletteManager.RestoreControlBar(paletteSetId, orientation, paletteRect);
	}

	/// <exception cref="ArgumentNullException"></exception>
	/// <exception cref="ObjectDisposedException"></exception>
	public void BringToTop([NotNull] PaletteSetId paletteSetId)
	{
		Guard.ThrowIf.Argument.IsNull(paletteSetId);
		_cadPaletteManager.BringToTop(paletteSetId);
	}

	/// <exception cref="ArgumentNullException"></exception>
	/// <exception cref="ArgumentException"></exception>
	/// <exception cref="ObjectDisposedException"></exception>
	[MustUseReturnValue]
	[NotNull]
	public PaletteId CreatePalette([NotNull] PaletteSetId paletteSetId, [NotNull] string name, [NotNull] ICadPaletteFocusAdviser focusAdviser)
	{
		// The checks run in declaration order (set id, then name, then focusAdviser), so the first
		// null argument among them is the one reported.
		Guard.ThrowIf.Argument.IsNull(paletteSetId);
		Guard.ThrowIf.Argument.IsNull(name);
		Guard.ThrowIf.Argument.IsNull(focusAdviser);

		return _cadPaletteManager.CreatePalette(paletteSetId, name, focusAdviser);
	}

	/// <exception cref="ArgumentNullException"></exception>
	/// <exception cref="ObjectDisposedException"></exception>
	/// <exception cref="ArgumentException"></exception>
	public void DeletePalette([NotNull] PaletteSetId paletteSetId, [NotNull] PaletteId paletteId)
	{
		Guard.ThrowIf.Argument.IsNull(paletteSetId);
		Guard.ThrowIf.Argument.IsNull(paletteId);

		_cadPaletteManager.DeletePalette(paletteSetId, paletteId);
	}


	/// <exception cref="ArgumentNullException"></exception>
	/// <exception cref="ObjectDisposedException"></exception>
	/// <exception cref="ArgumentException"></exception>
	public void SetActivePalette([NotNull] PaletteSetId paletteSetId, [NotNull] PaletteId paletteId)
	{
		// Both ids are required. Whether the palette actually belongs to the given set is not
		// checked here and is left to the implementation.
		Guard.ThrowIf.Argument.IsNull(paletteSetId);
		Guard.ThrowIf.Argument.IsNull(paletteId);

		_cadPaletteManager.SetActivePalette(paletteSetId, paletteId);
	}

	/// <exception cref="ArgumentNullException"></exception>
	/// <exception cref="ArgumentException"></exception>
	/// <exception cref="ObjectDisposedException"></exception>
	[NotNull]
	[ItemNotNull]
	[Pure]
	public IReadOnlyList<PaletteId> GetPalettes([NotNull] PaletteSetId paletteSetId)
	{
		// The implementation's list is returned as is, with no wrapping or copying in this method.
		// Pure marks that the call is not expected to change state.
		Guard.ThrowIf.Argument.IsNull(paletteSetId);
		return _cadPaletteManager.GetPalettes(paletteSetId);
	}

	/// <exception cref="ArgumentNullException"></exception>
	/// <exception cref="ArgumentException"></exception>
	/// <exception cref="ObjectDisposedException"></exception>
	[MustUseReturnValue]
	public nint GetWindowHandle([NotNull] PaletteId paletteId)
	{
		// nint is native-sized, so the handle is 32 bits wide in a 32-bit process and 64 bits wide
		// in a 64-bit one.
		Guard.ThrowIf.Argument.IsNull(paletteId);
		return _cadPaletteManager.GetWindowHandle(paletteId);
	}

	/// <exception cref="ArgumentNullException"></exception>
	/// <exception cref="ArgumentException"></exception>
	/// <exception cref="ObjectDisposedException"></exception>
	[MustUseReturnValue]
	[NotNull]
	public string GetName([NotNull] PaletteId paletteId)
	{
		Guard.ThrowIf.Argument.IsNull(paletteId);
		return _cadPaletteManager.GetName(paletteId);
	}

	/// <exception cref="ArgumentNullException"></exception>
	/// <exception cref="ArgumentException"></exception>
	/// <exception cref="ObjectDisposedException"></exception>
	public void SetName([NotNull] PaletteId paletteId, [NotNull] string name)
	{
		Guard.ThrowIf.Argument.IsNull(paletteId);
		Guard.ThrowIf.Argument.IsNull(name);

		_cadPaletteManager.SetName(paletteId, name);
	}

	/// <exception cref="ArgumentNullException"></exception>
	/// <exception cref="ArgumentException"></exception>
	/// <exception cref="ObjectDisposedException"></exception>
	[MustUseReturnValue]
	public bool GetKeepFocus([NotNull] PaletteId paletteId)
	{
		Guard.ThrowIf.Argument.IsNull(paletteId);
		return _cadPaletteManager.GetKeepFocus(paletteId);
	}

	/// <exception cref="ArgumentNullException"></exception>
	/// <exception cref="ArgumentException"></exception>
	/// <exception cref="ObjectDisposedException"></exception>
	public void SetKeepFocus([NotNull] PaletteId paletteId, bool keepFocus)
	{
		Guard.ThrowIf.Argument.IsNull(paletteId);
		_cadPaletteManager.SetKeepFocus(paletteId, keepFocus);
	}

	/// <exception cref="ArgumentNullException"></exception>
	/// <exception cref="ArgumentException"></exception>
	/// <exception cref="ObjectDisposedException"></exception>
	[MustUseReturnValue]
	public CadPaletteDimensions GetSize([NotNull] PaletteId paletteId)
	{
		Guard.ThrowIf.Argument.IsNull(paletteId);
		// CadPaletteDimensions is a struct, so the caller receives its own copy of the height and
		// width.
		return _cadPaletteManager.GetSize(paletteId);
	}

	/// <exception cref="ArgumentNullException"></exception>
	/// <exception cref="ArgumentException"></exception>
	/// <exception cref="ObjectDisposedException"></exception>
	public void AddReactor([NotNull] PaletteId paletteId, [NotNull] ICadPaletteReactor paletteReactor)
	{
		Guard.ThrowIf.Argument.IsNull(paletteId);
		Guard.ThrowIf.Argument.IsNull(paletteReactor);

		// The wrapper keeps no record of added reactors, so pairing AddReactor with RemoveReactor
		// is handled entirely by the implementation.
		_cadPaletteManager.AddReactor(paletteId, paletteReactor);
	}

	/// <exception cref="ArgumentNullException"></exception>
	/// <exception cref="ArgumentException"></exception>
	/// <exception cref="ObjectDisposedException"></exception>
	public void RemoveReactor([NotNull] PaletteId paletteId, [NotNull] ICadPaletteReactor paletteReactor)
	{
		Guard.ThrowIf.Argument.IsNull(paletteId);
		Guard.ThrowIf.Argument.IsNull(paletteReactor);

		_cadPaletteManager.RemoveReactor(paletteId, paletteReactor);
	}

	/// <summary>
	/// An accessible Dispose lets code in this assembly put this ref struct in a using statement,
	/// which a ref struct cannot get through IDisposable. The body does nothing and does not
	/// dispose the wrapped manager.
	/// </summary>
	internal void Dispose()
	{
	}
}
