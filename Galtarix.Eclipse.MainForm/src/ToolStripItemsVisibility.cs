/*
 * Holds one public visibility flag per toolbar item, and the constructor sets every flag true, so
 * a new instance shows all items until a caller clears individual flags.
 */
namespace Galtarix.Eclipse.MainForm
{
    /// <summary>
    /// Used set button visibility
    /// </summary>
    class ToolStripItemsVisibility
    {
        /// <summary>
        /// Flags are plain public fields with no change notification, so whatever applies them to
        /// the toolbar must read them again after they are changed.
        /// </summary>
        public bool BarStaticItemScannerName;
        public bool BarButtonItemScannerDriverSetup;

        public bool BarEditItemCurrentScanProfile;
        public bool BarToolsButtonItemNewScanProfile;
        public bool BarToolsButtonItemSaveScanProfile;
        public bool BarToolsButtonItemSaveScanProfileAs;
        public bool BarButtonItemRenameScanProfile;
        public bool BarButtonItemDeleteScanProfile;
        public bool BarButtonItemPublishScanProfile;

        public bool BarButtonItemKFIFirstDocument;
        public bool BarButtonItemKFIPreviousDocument;
        public bool BarButtonItemKFINextDocument;
        public bool BarButtonItemKFILastDocument;
        public bool BarButtonItemKFINextIncompleteIndexField;

        /// <summary>
        /// Each field is set true here because a bool field left out of this constructor would
        /// default to false, which would hide that item by default.
        /// </summary>
        public ToolStripItemsVisibility()
        {
            BarStaticItemScannerName = true;
            BarButtonItemScannerDriverSetup = true;

            BarEditItemCurrentScanProfile = true;
            BarToolsButtonItemNewScanProfile = true;
            BarToolsButtonItemSaveScanProfile = true;
            BarToolsButtonItemSaveScanProfileAs = true;
            BarButtonItemRenameScanProfile = true;
            BarButtonItemDeleteScanProfile = true;
            BarButtonItemPublishScanProfile = true;

            BarButtonItemKFIFirstDocument = true;
            BarButtonItemKFIPreviousDocument = true; 
            BarButtonItemKFINextDocument = true;
            BarButtonItemKFILastDocument = true;
            BarButtonItemKFINextIncompleteIndexField = true;
        }
    }
}
