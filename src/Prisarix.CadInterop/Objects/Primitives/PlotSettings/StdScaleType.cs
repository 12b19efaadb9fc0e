/*
 * Standard plot scales that IDbPlotSettings.StdScaleType reports, with ScaleToFit at zero.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.PlotSettings;

[PublicAPI]
public enum StdScaleType
{
    ScaleToFit = 0,
    /// <summary>
    /// Values run from 0 to 34 with no gaps, so each one can index a 35-entry lookup directly.
    /// </summary>
    K1128In1Ft = 1,
    K164In1Ft = 2,
    K132In1Ft = 3,
    K116In1Ft = 4,
    K332In1Ft = 5,
    K18In1Ft = 6,
    K316In1Ft = 7,
    K14In1Ft = 8,
    K38In1Ft = 9,
    K12In1Ft = 10,
    K34In1Ft = 11,
    K1In1Ft = 12,
    K3In1Ft = 13,
    K6In1Ft = 14,
    K1Ft1Ft = 15,
    K11 = 16,
    K12 = 17,
    K14 = 18,
    K15 = 19,
    K18 = 20,
    K110 = 21,
    K116 = 22,
    K120 = 23,
    K130 = 24,
    K140 = 25,
    K150 = 26,
    K1100 = 27,
    K21 = 28,
    K41 = 29,
    K81 = 30,
    K101 = 31,
    K1001 = 32,
    K10001 = 33,
    K1And12In1Ft = 34,
}
