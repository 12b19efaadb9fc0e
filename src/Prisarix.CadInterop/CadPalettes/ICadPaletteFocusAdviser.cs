/*
 * Raises a boolean advice on whether a palette should keep focus.
 */
namespace Prisarix.CadInterop.CadPalettes;

public interface ICadPaletteFocusAdviser
{
    event EventHandler<bool> KeepFocusAdvised;
}
