/*
 * Bit flags describing a drawable; DrawableNone is 0 and the other members are single bits, except
 * DrawableIsDimension.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.CustomObjects;

[PublicAPI, Flags]
public enum DrawableAttributes
{
    DrawableNone                        = 0,
    DrawableIsAnEntity                  = 0x01,
    DrawableUsesNesting                 = 0x02,
    DrawableIsCompoundObject            = 0x04,
    DrawableViewIndependentViewportDraw = 0x08,
    DrawableIsInvisible                 = 0x10,
    DrawableHasAttributes               = 0x20,
    DrawableRegenTypeDependentGeometry  = 0x40,
    /// <summary>
    /// Composite value 0x80 + 0x04 + 0x01 = 0x85, so it also sets DrawableIsCompoundObject and
    /// DrawableIsAnEntity; HasFlag(DrawableIsDimension) is true only when all three bits are set,
    /// and + gives the same result as | here because the three bits do not overlap.
    /// </summary>
    DrawableIsDimension                 = 0x80 + DrawableIsCompoundObject + DrawableIsAnEntity,
    DrawableRegenDraw                   = 0x100,
    DrawableStandardDisplaySingleLOD    = 0x200,
    DrawableShadedDisplaySingleLOD      = 0x400,
    DrawableViewDependentViewportDraw   = 0x800,
    DrawableBlockDependentViewportDraw  = 0x1000,
    DrawableIsExternalReference         = 0x2000,
    DrawableNotPlottable                = 0x4000
}
