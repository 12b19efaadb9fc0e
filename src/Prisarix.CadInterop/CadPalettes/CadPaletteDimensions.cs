/*
 * Immutable height and width pair for a palette that only code in this assembly can construct.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CadPalettes;

[PublicAPI]
public struct CadPaletteDimensions
{
	public int Height { get; }
	public int Width { get; }

	internal CadPaletteDimensions(int height, int width)
	{
		Height = height;
		Width = width;
	}
}
