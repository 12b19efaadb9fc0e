/*
 * Three availability levels: available, restricted and unavailable.
 */
namespace Prisarix.CadInterop;

internal enum CadAvailability
{
    Available,

    Restricted,

    Unavailable
}
