/*
 * View property bits held in a uint so that bit 31 fits. VpLastPropBit is another name for
 * VpDisableDisplayClipping, the highest bit counted in VpAllProps.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public enum GsViewPropsDef : uint
{
    VpID = 1U,
    VpRegenType = 2U,
    VpRenderMode = 4U,
    VpWorldToEye = 8U,
    VpPerspective = 16U,
    VpResolution = 32U,
    VpMaxDevForCircle = 64U,
    VpMaxDevForCurve = 128U,
    VpMaxDevForBoundary = 256U,
    VpMaxDevForIsoline = 512U,
    VpMaxDevForFacet = 1024U,
    VpCamLocation = 2048U,
    VpCamTarget = 4096U,
    VpCamUpVector = 8192U,
    VpCamViewDir = 16384U,
    VpViewport = 32768U,
    VpFrontBack = 65536U,
    VpFrozenLayers = 131072U,
    VpLtypeScaleMult = 262144U,
    EntityRegenDraw = 524288U,
    VpDisableLayoutCache = 1048576U,
    VpModelTf = 2097152U,
    VpExcludeFromExtMinMax = 4194304U,
    Sectionable = 8388608U,
    VpRenderModule = 16777216U,
    VpAnnoScale = 33554432U,
    VpFilterFunction = 67108864U,
    VpVisualStyle = 134217728U,
    VpHighlightingGeom = 268435456U,
    VpDisableDisplayClipping = 536870912U,
    VpLastPropBit = VpDisableDisplayClipping,
    /// <summary>
    /// 1073741823 is 2^30 - 1, covering every bit from VpID (2^0) through VpDisableDisplayClipping
    /// (2^29). Bit 30 has no member, and VpForceEraseMf at 2^31 lies outside this mask.
    /// </summary>
    VpAllProps = 1073741823U,
    VpForceEraseMf = 2147483648U
}
