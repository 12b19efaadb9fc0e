/*
 * Visual styles numbered implicitly from Flat = 0 to EmptyStyle = 31, so inserting a member shifts
 * the value of every later one. The wireframe names begin with an underscore because C#
 * identifiers cannot start with a digit. GetVisualStyle returns these values.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public enum DatabaseVisualStyle
{
    Flat,
    FlatWithEdges,
    Gouraud,
    GouraudWithEdges,
    _2DWireframe,
    _3DWireframe,
    Hidden,
    Basic,
    Realistic,
    Conceptual,
    Custom,
    Dim,
    Brighten,
    Thicken,
    LinePattern,
    FacePattern,
    ColorChange,
    FaceOnly,
    EdgeOnly,
    DisplayOnly,
    JitterOff,
    OverhangOff,
    EdgeColorOff,
    ShadesOfGray,
    Sketchy,
    XRay,
    ShadedWithEdges,
    Shaded,
    ByViewport,
    ByLayer,
    ByBlock,
    EmptyStyle
}
