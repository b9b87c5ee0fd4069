/*
 * Re-runs the barcode settings check whenever either index field barcode setting changes, whatever
 * part of it changed.
 */
namespace Galtarix.Eclipse.EclipseScanManagement
{
    using Galtarix.Eclipse.Toolkit;
    using Galtarix.Eclipse.Toolkit.Controllers;

    public partial class EScanSettingsManager
    {
        private void IndexFieldsContainsBarcodesAction(object sender, ChangedEventArgs e)
        {
            this.CheckToSettingsBarcodes();
        }

        private void IndexFieldsBarcodeEnableAction(object sender, ChangedEventArgs e)
        {
            this.CheckToSettingsBarcodes();
        }
    }
}
