/*
 * Separates a normal scan from a rescan; Normal is zero and Rescan is one.
 */
namespace Galtarix.Eclipse.EclipseScanManagement
{
    public enum ScanSettingsMode
    {
        Normal,
        Rescan
    }
}
