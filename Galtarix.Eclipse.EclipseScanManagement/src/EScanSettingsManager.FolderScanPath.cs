/*
 * Copies a changed folder path setting into the scanner source's folder scan; the filter barcode
 * type handler does nothing.
 */
namespace Galtarix.Eclipse.EclipseScanManagement
{
    using Galtarix.Eclipse.Toolkit;
    using Galtarix.Eclipse.Toolkit.Controllers;

    public partial class EScanSettingsManager
    {
        private void FolderScan_FolderPathAction(object sender, ChangedEventArgs e)
        {
            if(e.Changes.ValueChanged)
            {
                ScannerSource.FolderScan.FolderPath = FolderScan_FolderPath.Value;
            }
        }

        private void FilterBarcodeTypeFlagsAction(object sender, ChangedEventArgs e)
        {
        }
    }
}
