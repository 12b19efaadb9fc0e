/*
 * Declares the value sets that the CAD interop API uses for curves, line weights, viewports,
 * object snaps, tables, text alignment, prompts, selection and units. Every type here is a public
 * enum with no behaviour. Enums without Flags count up from 0 in declaration order, so each value
 * depends on the member's position. Enums marked Flags give each option its own bit, so options
 * are combined with bitwise OR and tested with AND. The System import supplies the Flags
 * attribute.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

/// <summary>
/// Members run from 0 to 4 in order, so an unset field of this type reads as Chord.
/// </summary>
[PublicAPI]
public enum KnotParametrization
{
    Chord,
    SqrtChord,
    Uniform,
    CustomParametrization,
    NotDefinedKnotParam
}

[PublicAPI]
public enum LineSpacingStyle
{
    AtLeast,
    Exactly
}

[PublicAPI]
public enum LineWeightMode
{
    ByDefault,
    ByLayer,
    ByBlock,
    Own
}

/// <summary>
/// Each member's value is the number in its name, for example LineWeight025 is 25 and LineWeight211
/// is 211, so the values have gaps. Casting an int that is not in this list gives an unnamed value,
/// not an error.
/// </summary>
[PublicAPI]
public enum LineWeightValue
{
    LineWeight000 = 0,
    LineWeight005 = 5,
    LineWeight009 = 9,
    LineWeight013 = 13,
    LineWeight015 = 15,
    LineWeight018 = 18,
    LineWeight020 = 20,
    LineWeight025 = 25,
    LineWeight030 = 30,
    LineWeight035 = 35,
    LineWeight040 = 40,
    LineWeight050 = 50,
    LineWeight053 = 53,
    LineWeight060 = 60,
    LineWeight070 = 70,
    LineWeight080 = 80,
    LineWeight090 = 90,
    LineWeight100 = 100,
    LineWeight106 = 106,
    LineWeight120 = 120,
    LineWeight140 = 140,
    LineWeight158 = 158,
    LineWeight200 = 200,
    LineWeight211 = 211
}

/// <summary>
/// Members up to MRelease76 count up from 0, so each name's number is also its value. MRelease100
/// restarts the count at 100, which leaves 77 to 99 unnamed, and MRelease101 to MRelease114 follow
/// as 101 to 114.
/// </summary>
[PublicAPI]
public enum MaintenanceReleaseVersion
{
    MRelease0,
    MRelease1,
    MRelease2,
    MRelease3,
    MRelease4,
    MRelease5,
    MRelease6,
    MRelease7,
    MRelease8,
    MRelease9,
    MRelease10,
    MRelease11,
    MRelease12,
    MRelease13,
    MRelease14,
    MRelease15,
    MRelease16,
    MRelease17,
    MRelease18,
    MRelease19,
    MRelease20,
    MRelease21,
    MRelease22,
    MRelease23,
    MRelease24,
    MRelease25,
    MRelease26,
    MRelease27,
    MRelease28,
    MRelease29,
    MRelease30,
    MRelease31,
    MRelease32,
    MRelease33,
    MRelease34,
    MRelease35,
    MRelease36,
    MRelease37,
    MRelease38,
    MRelease39,
    MRelease40,
    MRelease41,
    /// <summary>
    /// This alias has the same value, 41, as MRelease41. The next implicit member counts on from
    /// the alias, so MRelease42 is still 42.
    /// </summary>
    MReleaseFirstValid1500 = MRelease41,
    MRelease42,
    MRelease43,
    MRelease44,
    MRelease45,
    MRelease46,
    MRelease47,
    MRelease48,
    MRelease49,
    MRelease50,
    MRelease51,
    MRelease52,
    MRelease53,
    MRelease54,
    MRelease55,
    MRelease56,
    MRelease57,
    MRelease58,
    MRelease59,
    MRelease60,
    MRelease61,
    MRelease62,
    MRelease63,
    MRelease64,
    MRelease65,
    MRelease66,
    MRelease67,
    MRelease68,
    MRelease69,
    MRelease70,
    MRelease71,
    MRelease72,
    MRelease73,
    MRelease74,
    MRelease75,
    MRelease76,
    /// <summary>
    /// Because this value is set explicitly, inserting a member above this line shifts every
    /// implicit value from that point up to MRelease76, but leaves the values from 100 on
    /// unchanged.
    /// </summary>
    MRelease100 = 100,
    MRelease101,
    MRelease102,
    MRelease103,
    MRelease104,
    MRelease105,
    MRelease106,
    MRelease107,
    MRelease108,
    MRelease109,
    MRelease110,
    MRelease111,
    MRelease112,
    MRelease113,
    MRelease114,
    /// <summary>
    /// These aliases reuse the values 8, 109 and 8, so MReleaseNewest and MReleaseCurrent equal
    /// MRelease8 and each other. Converting such a value to a string may give any of the names that
    /// share it.
    /// </summary>
    MReleaseNewest = MRelease8,
    MRelease2010Newest = MRelease109,
    MReleaseCurrent = MRelease8,
    /// <summary>
    /// These are fixed at 126 and 127, above every value the implicit members reach.
    /// </summary>
    MReleaseUnknown = 126,
    MReleaseMax = 127
}

[PublicAPI]
public enum OpenMode
{
    ForRead,
    ForWrite,
    ForNotify
}

[PublicAPI]
public enum OrthographicView
{
    NonOrthoView,
    TopView,
    BottomView,
    FrontView,
    BackView,
    LeftView,
    RightView
}

/// <summary>
/// These are plain ordinals from 0 to 13, not bits. For example, OsModeMid (1) OR OsModeCen (2)
/// gives 3, which is OsModeNode, so one value of this type cannot hold several modes.
/// </summary>
[PublicAPI]
public enum OsnapMode
{
    OsModeEnd,
    OsModeMid,
    OsModeCen,
    OsModeNode,
    OsModeQuad,
    OsModeIntersec,
    OsModeIns,
    OsModePerp,
    OsModeTan,
    OsModeNear,
    OsModeApint,
    OsModePar,
    OsModeStart,
    OsModeCentroid
}

[PublicAPI]
public enum PathOption
{
    None,
    Relative,
    Absolute,
    PathAndFile
}

[PublicAPI]
public enum Planarity
{
    NonPlanar,
    Planar,
    Linear
}

[PublicAPI]
public enum PlotStyleNameType
{
    ByLayer,
    ByBlock,
    IsDictDefault,
    ById
}

[PublicAPI]
public enum Poly2DType
{
    Simple,
    FitCurve,
    QuadSpline,
    CubicSpline
}

[PublicAPI]
public enum Poly3DType
{
    Simple,
    QuadSpline,
    CubicSpline
}

[PublicAPI]
public enum PolyMeshType
{
    SimpleMesh,
    QuadSurfaceMesh,
    CubicSurfaceMesh,
    BezierSurfaceMesh
}

/// <summary>
/// None is 0, so an unset result reads as None. The other outcomes follow from 1 in declaration
/// order.
/// </summary>
[PublicAPI]
public enum PromptStatus
{
    None,
    Modeless,
    Normal,
    Error,
    Cancel,
    Rejected,
    Failed,
    Keyword,
    Direct
}

[PublicAPI]
public enum RenderMode
{
    Optimized2D,
    Wireframe,
    HiddenLine,
    FlatShaded,
    GouraudShaded,
    FlatShadedWithWireframe,
    GouraudShadedWithWireframe,
}

[PublicAPI]
public enum RotatedDimType
{
    Unknown,
    Parallel,
    Perpendicular
}

[PublicAPI]
public enum RotationAngle
{
    DegreesUnknown,
    Degrees000,
    Degrees090,
    Degrees180,
    Degrees270
}

/// <summary>
/// Each kind has its own bit. AllTypes is 0x0E, that is Data (2) | Title (4) | Header (8), and it
/// leaves out Unknown (1). No member is 0, so a RowType with no bits set has no name.
/// </summary>
[PublicAPI, Flags]
public enum RowType
{
    Unknown = 0x0001,
    Data = 0x0002,
    Title = 0x0004,
    Header = 0x0008,
    AllTypes = 0x000E
}

[PublicAPI]
public enum SegmentType
{
    Line,
    Arc,
    Coincident,
    Point,
    Empty
}

[PublicAPI]
public enum SelectType
{
    Window,
    Crossing
}

[PublicAPI]
public enum ShadePlotType
{
    AsDisplayed,
    Wireframe,
    Hidden,
    Rendered,
    VisualStyle,
    RenderPreset
}

[PublicAPI]
public enum SplineType
{
    FitPoints,
    ControlPoints
}

/// <summary>
/// Values are declaration positions 0 to 34, so KScaleToFit is 0, KCustomScale is 1 and K1Ft1Ft is
/// 34. Reordering or inserting members renumbers every later one.
/// </summary>
[PublicAPI]
public enum StandardScaleType
{
    KScaleToFit,
    KCustomScale,
    K11,
    K12,
    K14,
    K15,
    K18,
    K110,
    K116,
    K120,
    K130,
    K140,
    K150,
    K1100,
    K21,
    K41,
    K81,
    K101,
    K1001,
    K1128In1Ft,
    K164In1Ft,
    K132In1Ft,
    K116In1Ft,
    K332In1Ft,
    K18In1Ft,
    K316In1Ft,
    K14In1Ft,
    K38In1Ft,
    K12In1Ft,
    K34In1Ft,
    K1In1Ft,
    K1And12In1Ft,
    K3In1Ft,
    K6In1Ft,
    K1Ft1Ft
}

[PublicAPI]
public enum SubentityType
{
    Null,
    Face,
    Edge,
    Vertex,
    Multiline,
    Class
}

/// <summary>
/// The directions are single bits 1, 2 and 4, and no member is 0, so the default value has no name.
/// </summary>
[PublicAPI, Flags]
public enum TableBreakFlowDirection
{
    Right = 0x0001,
    DownOrUp = 0x0002,
    Left = 0x0004
}

[PublicAPI, Flags]
public enum TableBreakOption
{
    None = 0x0000,
    EnableBreaking = 0x0001,
    RepeatTopLabels = 0x0002,
    RepeatBottomLabels = 0x0004,
    AllowManualPositions = 0x0008,
    AllowManualHeights = 0x0010
}

/// <summary>
/// Every option after None is a distinct power of two, from 0x1 up to 0x4000000, so all of them fit
/// in the int underlying type and can be mixed freely. For example, SkipContent | SkipFormat is
/// 0x0202.
/// </summary>
[PublicAPI, Flags]
public enum TableCopyOption
{
    None = 0x0000,
    ExpandOrContractTable = 0x0001,
    SkipContent = 0x0002,
    SkipValue = 0x0004,
    SkipField = 0x0008,
    SkipFormula = 0x0010,
    SkipBlock = 0x0020,
    SkipDataLink = 0x0040,
    SkipLabelCell = 0x0080,
    SkipDataCell = 0x0100,
    SkipFormat = 0x0200,
    SkipCellStyle = 0x0400,
    ConvertFormatToOverrides = 0x0800,
    SkipCellState = 0x1000,
    SkipContentFormat = 0x2000,
    SkipDissimilarContentFormat = 0x4000,
    SkipGeometry = 0x8000,
    SkipMerges = 0x10000,
    FillTarget = 0x20000,
    OverwriteReadOnlyContent = 0x40000,
    OverwriteReadOnlyFormat = 0x80000,
    OverwriteContentModifiedAfterUpdate = 0x100000,
    OverwriteFormatModifiedAfterUpdate = 0x200000,
    OnlyContentModifiedAfterUpdate = 0x400000,
    OnlyFormatModifiedAfterUpdate = 0x800000,
    RowHeight = 0x1000000,
    ColumnWidth = 0x2000000,
    FullCellState = 0x4000000
}

/// <summary>
/// None is 0, and HasFlag(None) is true for every value. Test a single option with (options &amp;
/// Row) != 0 instead.
/// </summary>
[PublicAPI, Flags]
public enum TableFillOption
{
    None = 0x0000,
    Row = 0x0001,
    Reverse = 0x0002,
    GenerateSeries = 0x0004,
    CopyContent = 0x0008,
    CopyFormat = 0x0010,
    OverwriteReadOnlyContent = 0x0020,
    OverwriteReadOnlyFormat = 0x0040
}

/// <summary>
/// None (0) means no item. The other items are single bits, so one value can carry several of them
/// at once.
/// </summary>
[PublicAPI, Flags]
public enum TableHitItem
{
    None = 0x0000,
    Cell = 0x0001,
    RowIndicator = 0x0002,
    ColumnIndicator = 0x0004,
    GridLine = 0x0008
}

/// <summary>
/// Each option is one bit, so for example IterateRows | ReverseOrder is 0x000A.
/// </summary>
[PublicAPI, Flags]
public enum TableIteratorOption
{
    None = 0x0000,
    IterateSelection = 0x0001,
    IterateRows = 0x0002,
    IterateColumns = 0x0004,
    ReverseOrder = 0x0008,
    SkipReadOnlyContent = 0x0010,
    SkipReadOnlyFormat = 0x0020,
    SkipMerged = 0x0040,
    IterateDataLinks = 0x0080
}

[PublicAPI]
public enum TextHorzMode
{
    Left,
    Center,
    Right,
    Align,
    Mid,
    Fit
}

[PublicAPI]
public enum TextVertMode
{
    Base,
    Bottom,
    VertMid,
    Top
}

[PublicAPI]
public enum TransparencyMode
{
    ByLayer,
    ByBlock,
    ByAlpha
}

/// <summary>
/// Undefined is 0 and Max is 21, one past Parsecs (20), so Max comes after every named unit in
/// numeric order.
/// </summary>
[PublicAPI]
public enum UnitsValue
{
    Undefined,
    Inches,
    Feet,
    Miles,
    Millimeters,
    Centimeters,
    Meters,
    Kilometers,
    Microinches,
    Mils,
    Yards,
    Angstroms,
    Nanometers,
    Microns,
    Decimeters,
    Dekameters,
    Hectometers,
    Gigameters,
    Astronomical,
    LightYears,
    Parsecs,
    Max
}

/// <summary>
/// Each direction has its own bit, so SourceToData | DataToSource is 3. No member is 0.
/// </summary>
[PublicAPI, Flags]
public enum UpdateDirection
{
    SourceToData = 0x0001,
    DataToSource = 0x0002
}
