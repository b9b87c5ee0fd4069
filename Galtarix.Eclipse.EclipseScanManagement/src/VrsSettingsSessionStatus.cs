/*
 * Two session states; Opening is zero, so an unset value reads as Opening.
 */
namespace Galtarix.Eclipse.EclipseScanManagement
{
    public enum VrsSettingsSessionStatus
    {
        Opening,
        Closing
    }
}
