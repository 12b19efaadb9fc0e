/*
 * Cell property bits for building masks. Each composite member is a sum of the single bits above
 * it, and only the bit values matter, not the order the members are declared in.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
[Flags]
public enum CellProperty
{
    Invalid = 0,
    DataType = 1,
    DataFormat = 2,
    Rotation = 4,
    Scale = 8,
    Alignment = 16,
    ContentColor = 32,
    TextStyle = 64,
    TextHeight = 128,
    AutoScale = 256,
    BackgroundColor = 512,
    MarginLeft = 1024,
    MarginTop = 2048,
    MarginRight = 4096,
    MarginBottom = 8192,
    MarginHorzSpacing = 131072,
    MarginVertSpacing = 262144,
    ContentLayout = 16384,
    MergeAll = 32768,
    FlowDirBtoT = 65536,
    DataTypeAndFormat = 3,
    /// <summary>
    /// 495 = 1+2+4+8+32+64+128+256, every bit from DataType through AutoScale except Alignment.
    /// </summary>
    Content = 495,
    /// <summary>
    /// 98560 = 256+32768+65536, which is AutoScale, MergeAll and FlowDirBtoT.
    /// </summary>
    BitProperties = 98560,
    /// <summary>
    /// 524287 is 2^19 - 1, so it sets every bit through MarginVertSpacing at 2^18.
    /// </summary>
    All = 524287
}
