/*
 * Values are multiples of 65536: Data is 4 and Footer is 8 units of it, Header variants take 1 to
 * 3, Footer variants 9 to 11, and report sections 5, 6, 7 and 12.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Table;

[PublicAPI]
public enum McTableSectionType
{
    // base sections
    Header = 0,
    Data = 262144,
    Footer = 524288,

    // base sections extra combinations
    HeaderFirst = 65536,
    HeaderMiddle = 131072,
    HeaderLast = 196608,
    FooterFirst = 589824,
    FooterMiddle = 655360,
    FooterLast = 720896,

    // report specific sections
    ReportHeader = 327680,
    ReportSource = 393216,
    ReportData = 786432,
    ReportFooter = 458752
}
