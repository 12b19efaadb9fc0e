/*
 * Event arguments that carry one CadPaletteDimensions value, fixed at construction and read
 * through Dimensions.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CadPalettes;

[PublicAPI]
public sealed class CadPaletteDimensionsEventArgs : EventArgs
{
	public CadPaletteDimensions Dimensions { get; }

	public CadPaletteDimensionsEventArgs(CadPaletteDimensions dimensions)
	{
		Dimensions = dimensions;
	}
}
