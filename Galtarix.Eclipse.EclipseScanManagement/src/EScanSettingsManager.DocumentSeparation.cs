/*
 * Re-runs the barcode, patch code and blank page detection checks when a document separation
 * setting changes. Three of the four non-empty handlers act only when e.Changes.ValueChanged is
 * set. The mode handler runs its checks on any change. The sheet count and delete-with-patch-code
 * handlers do nothing.
 */
namespace Galtarix.Eclipse.EclipseScanManagement
{
    using Galtarix.Eclipse.EclipseScanManagement;
    using Galtarix.Eclipse.Toolkit;
    using Galtarix.Eclipse.Toolkit.Controllers;

    public partial class EScanSettingsManager
    {
        private void DocumentSeparationSheetCountAction(object sender, ChangedEventArgs e)
        {
        }

        private void DocumentSeparationBarcodeWhenValueChangesAction(object sender, ChangedEventArgs e)
        {
            if(e.Changes.ValueChanged)
            {
                this.CheckToSettingsBarcodes();
            }
        }

        private void DocumentSeparationModeAction(object sender, ChangedEventArgs e)
        {
            // There is no ValueChanged test here, so capability or enabled changes to the mode
            // also re-run all three checks.
            this.CheckToSetBlankPageDetection();
            this.CheckToSettingsBarcodes();
            this.CheckToSetPatchcodeEngine();
        }

        private void DocumentSeparationEnableAction(object sender, ChangedEventArgs e)
        {
            if(e.Changes.ValueChanged)
            {
                // These are the same three checks as the mode handler, run in a different order
                // and only on a value change.
                this.CheckToSettingsBarcodes();
                this.CheckToSetPatchcodeEngine();
                this.CheckToSetBlankPageDetection();
            }
        }

        private void DocumentSeparationBarcodeTypeFlagsAction(object sender, ChangedEventArgs e)
        {
            if(e.Changes.ValueChanged)
            {
                // Barcode separation with no barcode types could never split a document, so the
                // type flags fall back to every type before the barcode check.
                if(this.DocumentSeparationMode.Value == Galtarix.Eclipse.EclipseScanManagement.DocumentSeparationMode.BarCode && 
                   this.DocumentSeparationBarcodeTypeFlags.Value == BarcodeTypeFlags.None)
                {
                    // Example: mode BarCode with flags None sets the flags to
                    // cm_allBarcodeTypeFlags. Mode PatchCode with flags None leaves them as they
                    // are. The barcode check below runs in both cases.
                    SetValue(ScanSettingsID.DocumentSeparationBarcodeTypeFlags, cm_allBarcodeTypeFlags);
                }
                this.CheckToSettingsBarcodes();
            }
        }

        private void DeleteSheetWithPatchCodeAction(object sender, ChangedEventArgs e)
        {
        }
    }
}
