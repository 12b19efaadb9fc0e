/*
 * Results a drag can report, numbered implicitly from Modeless = 0 to KeyWord = 6; SamplerDelegate
 * returns this type to unmanaged code, so reordering or inserting members changes the numbers
 * native code receives.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Jiging;

[PublicAPI]
public enum DragStatus
{
    Modeless,
    NoChange,
    Cancel,
    Other,
    Null,
    Normal,
    KeyWord,
}
