using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public enum DbDwgVersion
{
    DhlMc00, // "MC0.0"
    DhlAc12, // "AC1.2"
    DhlAc140, // "AC1.40"
    DhlAc150, // "AC1.50"
    DhlAc220, // "AC2.20"
    DhlAc210, // "AC2.10"
    DhlAc221, // "AC2.21"
    DhlAc222, // "AC2.22"
    Dhl1001, // "AC1001"
    Dhl1002, // "AC1002"
    Dhl1003, // "AC1003"
    Dhl1004, // "AC1004"
    Dhl1005, // "AC1005"
    Dhl1006, // "AC1006"
    Dhl1007, // "AC1007"
    Dhl1008, // "AC1008"
    Dhl1009, // "AC1009"
    Dhl1010, // "AC1010"		// R10
    Dhl1011, // "AC1011"		// R10c2
    Dhl1012, // "AC1012"		// R10c3
    Dhl1013, // "AC1013"		// R11  / R12
    Dhl1014, // "AC1014"		// R13  / R14
    Dhl1500, // "AC1500"		// R13c3
    Dhl1015, // "AC1015"		// R2000/R2000a/R2000b/R2000c
    Dhl1800A, // "AC1800"		// R2004 -> R2024
    Dhl1800,
    Dhl2100A, // "AC2100"		// R2007
    Dhl1021, // "AC1021"		// R-NEXT
    Dhl2400A, // "AC2400"		// R-NEXT
    Dhl1024, // "AC1024"		// R-NEXT
    Dhl2700A, // "AC2700"		// R-NEXT
    Dhl1027, // "AC1027"		// R-NEXT
    /// <summary>
    /// DhlNewest and DhlCurrent share Dhl1027's value, so a newer format goes before them and both
    /// aliases are moved to it.
    /// </summary>
    DhlNewest = Dhl1027, // points to the newest drawing file format supported by this version of ODA DWG.

    // OBSOLETE macros of latest drawing formats
    DhlCurrent = DhlNewest,

    /// <summary>
    /// Unknown and Max sit at 0x7ffe and 0x7fff, far above the implicit range, so appended formats
    /// cannot collide with them.
    /// </summary>
    DhlUnknown = 0x7ffe,
    DhlMax = 0x7fff
}
