/*
 * Arc kinds with explicit values: ArcSimple 0, ArcSector 0x01, ArcChord 0x02.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public enum ArcType
{
    ArcSimple = 0,
    ArcSector = 0x01,
    ArcChord = 0x02
}
