/*
 * Maps each EclipseRibbonItemID value to the bar item the form keeps for it, so other code can
 * reach a ribbon control through one identifier instead of through the form's fields.
 * GetRibbonItem is a single switch with three kinds of case: most read one field of this partial
 * form, a group forwards a toolbar-side identifier to expressScanProfileToolbar.GetBarItem, and a
 * few return null. The method changes no state; it only reads fields or asks the toolbar. The
 * answer therefore depends on those fields holding their items at call time, and a reference field
 * that is still unassigned is returned as null. Every path ends at the one return after the
 * switch.
 */
using System.Windows.Forms;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.VRS.UI.Common.Tools;

using DevExpress.XtraBars;

namespace Galtarix.Eclipse.MainForm
{
  public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm, IRibbonForm, IMainForm, IMessageFilter
  {
    //ribbon tools accessor
    public BarItem GetRibbonItem(EclipseRibbonItemID ribbonToolID)
    {
      // Looks up the bar item for a ribbon command identifier. The result is a BarItem, the common
      // base, so a caller that needs members of a specific item kind has to test the runtime type
      // first. The result can be null: some identifiers are mapped to null on purpose, two cases
      // break without assigning, and any identifier without a case falls to the default. Callers
      // must check for null before using the result.
      BarItem item = null;

      // Each identifier can appear in only one case, because C# rejects duplicate case labels at
      // compile time. A second mapping for an existing identifier therefore cannot be added by
      // mistake, and the order of the cases has no effect on the result.
      switch (ribbonToolID)
      {
        // The application menu identifier has no bar item here, so it returns null like the
        // default.
        case EclipseRibbonItemID.ApplicationMenu:
          item = null;
          break;
        case EclipseRibbonItemID.ApplicationMenuAbout:
          // Each application menu case reads one button field and does no other work. Calling the
          // method twice with the same identifier returns the same reference, unless the field
          // itself is reassigned between the calls.
          item = barButtonItemAbout;
          break;
        case EclipseRibbonItemID.ApplicationMenuDelete:
          item = barButtonItemApplicationMenuDelete;
          break;
        case EclipseRibbonItemID.ApplicationMenuExit:
          item = barButtonItemApplicationMenuExit;
          break;
        // Barcode symbology items come in two sets. The plain identifiers here and the identifiers
        // ending in DS further down reach separate fields, so enabling or checking one set leaves
        // the other set unchanged.
        case EclipseRibbonItemID.BarCode93:
          // Each symbology case reads exactly one field. If a symbology identifier is added to the
          // enum with a case in only one of the two sets, its identifier in the other set falls to
          // the default and returns null.
          item = barButtonItemBarCode93;
          break;
        case EclipseRibbonItemID.BarCode39:
          item = barButtonItemBarCode39;
          break;
        case EclipseRibbonItemID.BarCodeAztec:
          item = barButtonItemBarCodeAztec;
          break;
        case EclipseRibbonItemID.BarCodeCodabar:
          item = barButtonItemBarCodeCodabar;
          break;
        case EclipseRibbonItemID.BarCodeCode128:
          item = barButtonItemBarCodeCode128;
          break;
        case EclipseRibbonItemID.BarCodeDataMatrix:
          item = barButtonItemBarCodeDataMatrix;
          break;
        case EclipseRibbonItemID.BarCodeEAN:
          item = barButtonItemBarCodeEAN;
          break;
        case EclipseRibbonItemID.BarCodeInterleaved25:
          item = barButtonItemBarCodeInterleaved25;
          break;
        case EclipseRibbonItemID.BarCodeMaxiCode:
          item = barButtonItemBarCodeMaxiCode;
          break;
        case EclipseRibbonItemID.BarCodePDF417:
          item = barButtonItemBarCodePDF417;
          break;
        case EclipseRibbonItemID.BarCodePostNet:
          item = barButtonItemBarCodePostNet;
          break;
        case EclipseRibbonItemID.BarCodeQR:
          item = barButtonItemBarCodeQR;
          break;
        case EclipseRibbonItemID.BarCodeUPCA:
          item = barButtonItemBarCodeUPCA;
          break;
        case EclipseRibbonItemID.BarCodeUPCE:
          item = barButtonItemBarCodeUPCE;
          break;
        // DS variants of the barcode symbologies. Each one maps to its own field with the same DS
        // suffix, and none of them shares an item with the plain symbology above.
        case EclipseRibbonItemID.BarCode93DS:
          // Trace: BarCode93DS lands here and returns barButtonItemBarCode93DS, while BarCode93
          // returns barButtonItemBarCode93 further up. Code that updates both sets has to call
          // this method once for each identifier.
          item = barButtonItemBarCode93DS;
          break;
        case EclipseRibbonItemID.BarCode39DS:
          item = barButtonItemBarCode39DS;
          break;
        case EclipseRibbonItemID.BarCodeAztecDS:
          item = barButtonItemBarCodeAztecDS;
          break;
        case EclipseRibbonItemID.BarCodeCodabarDS:
          item = barButtonItemBarCodeCodabarDS;
          break;
        case EclipseRibbonItemID.BarCodeCode128DS:
          item = barButtonItemBarCodeCode128DS;
          break;
        case EclipseRibbonItemID.BarCodeDataMatrixDS:
          item = barButtonItemBarCodeDataMatrixDS;
          break;
        case EclipseRibbonItemID.BarCodeEANDS:
          item = barButtonItemBarCodeEANDS;
          break;
        case EclipseRibbonItemID.BarCodeInterleaved25DS:
          item = barButtonItemBarCodeInterleaved25DS;
          break;
        case EclipseRibbonItemID.BarCodeMaxiCodeDS:
          item = barButtonItemBarCodeMaxiCodeDS;
          break;
        case EclipseRibbonItemID.BarCodePDF417DS:
          item = barButtonItemBarCodePDF417DS;
          break;
        case EclipseRibbonItemID.BarCodePostNetDS:
          item = barButtonItemBarCodePostNetDS;
          break;
        case EclipseRibbonItemID.BarCodeQRDS:
          item = barButtonItemBarCodeQRDS;
          break;
        case EclipseRibbonItemID.BarCodeUPCADS:
          item = barButtonItemBarCodeUPCADS;
          break;
        case EclipseRibbonItemID.BarCodeUPCEDS:
          item = barButtonItemBarCodeUPCEDS;
          break;
        case EclipseRibbonItemID.BlankSensitivityOnlyCheckBackSides:
          // This blank-sensitivity button reads its own field. It is separate from the five
          // ScanSettingsBlankSensitivity buttons further down and from the sub item returned for
          // BlankSensitivityOptions.
          item = barButtonItemBlankSensitivityOnlyCheckBackSides;
          break;
        case EclipseRibbonItemID.CloseJob:
          // From here the job and batch commands return button fields one to one. None of them
          // goes through the toolbar, so their results never depend on expressScanProfileToolbar.
          item = barButtonItemCloseJob;
          break;
        case EclipseRibbonItemID.Copy:
          // Copy and Cut are listed here and Paste much lower down. Case order has no effect, so
          // each still returns its own field wherever it sits in the switch.
          item = barButtonItemCopy;
          break;
        case EclipseRibbonItemID.Cut:
          item = barButtonItemCut;
          break;
        case EclipseRibbonItemID.DeleteBatch:
          item = barButtonItemDeleteBatch;
          break;
        case EclipseRibbonItemID.DeleteJob:
          item = barButtonItemDeleteJob;
          break;
        case EclipseRibbonItemID.DeleteJobTemplate:
          item = barButtonItemDeleteJobTemplate;
          break;
        case EclipseRibbonItemID.DeleteScanProfile:
          // Scan profile items that live in the express scan profile toolbar are not fields of
          // this form: the toolbar knows its delete item by its own identifier.
          item = expressScanProfileToolbar.GetBarItem(EclipseRibbonItemID.ID_SCANPROFILE_DELETE);
          break;
        case EclipseRibbonItemID.DeleteScanProfileButton:
          // Both DeleteScanProfile and DeleteScanProfileButton are resolved by the toolbar. The
          // New, Save and SaveAs profile identifiers differ from this: their plain identifier maps
          // to a field of this form, and only the Button identifier goes to the toolbar.
          item = expressScanProfileToolbar.GetBarItem(EclipseRibbonItemID.DeleteScanProfileButton);
          break;
        case EclipseRibbonItemID.DocumentEditingDeleteDocument:
          // The document-editing identifiers each return one button field. Merging with the
          // previous document, merging with the next document and merging documents are three
          // separate fields, and this method does not link their states.
          item = barButtonItemDocumentEditingDeleteDocument;
          break;
        case EclipseRibbonItemID.DocumentEditingDeleteEndOfDocument:
          item = barButtonItemDocumentEditingDeleteEndOfDocument;
          break;
        case EclipseRibbonItemID.DocumentEditingMergeWithPreviousDocument:
          item = barButtonItemDocumentEditingMergeWithPreviousDocument;
          break;
        case EclipseRibbonItemID.DocumentEditingMergeWithNextDocument:
          item = barButtonItemDocumentEditingMergeWithNextDocument;
          break;
        case EclipseRibbonItemID.DocumentEditingMergeDocuments:
          item = barButtonItemDocumentEditingMergeDocuments;
          break;
        case EclipseRibbonItemID.DocumentEditingSplitDocument:
          item = barButtonItemDocumentEditingSplitDocument;
          break;
        case EclipseRibbonItemID.DocumentSeparationBarCode:
          // DocumentSeparationBarCode and DocumentSeparationBarCodes differ only by the final s,
          // but they read two different fields. Passing one in place of the other returns a
          // different item and raises no error.
          item = barButtonItemDocumentSeparationBarCode;
          break;
        case EclipseRibbonItemID.DocumentSeparationBarCodes:
          item = barButtonItemDocumentSeparationBarCodes;
          break;
        case EclipseRibbonItemID.DocumentSeparationPatchCodes:
          // This patch-code separation button is separate from the PatchII, PatchIII and PatchT
          // buttons below. It is also separate from the sub item returned for
          // DocumentSeparationPatchCodeSettings.
          item = barButtonItemDocumentSeparationPatchCodes;
          break;
        // These two warning-line identifiers map to static items that display text rather than
        // buttons. A caller that tries to treat them as clickable gets an item of a different
        // kind.
        case EclipseRibbonItemID.DocumentSeparationBarCodeSeparationOnWarningLine1:
          item = barStaticItemBarCodeSeparationOnWarningLine1;
          break;
        case EclipseRibbonItemID.DocumentSeparationBarCodeSeparationOnWarningLine2:
          item = barStaticItemBarCodeSeparationOnWarningLine2;
          break;
        case EclipseRibbonItemID.DocumentSeparationBlankSheet:
          item = barButtonItemDocumentSeparationBlankSheet;
          break;
        // This identifier maps to a sub item, which is a menu container, not a button.
        case EclipseRibbonItemID.DocumentSeparationBlankSheetSettings:
          item = barSubItemDocumentSeparationBlankSheetSettings;
          break;
        case EclipseRibbonItemID.DocumentSeparationEveryNSheets:
          // This returns only the every-N-sheets button. The sheet-count edit item is a separate
          // field, reached through BarEditItemDocumentSeparationSheetCount.
          item = barButtonItemDocumentSeparationEveryNSheets;
          break;
        case EclipseRibbonItemID.DocumentSeparationPatchII:
          // PatchII, PatchIII and PatchT each read their own field. The method returns one of them
          // per call and has no way to return the set.
          item = barButtonItemDocumentSeparationPatchII;
          break;
        case EclipseRibbonItemID.DocumentSeparationPatchIII:
          item = barButtonItemDocumentSeparationPatchIII;
          break;
        case EclipseRibbonItemID.DocumentSeparationPatchT:
          item = barButtonItemDocumentSeparationPatchT;
          break;
        case EclipseRibbonItemID.DocumentSeparationSetup:
          item = barButtonItemDocumentSeparationSetup;
          break;
        case EclipseRibbonItemID.DropDownDefaultSetup:
          // The default-setup and mask-setup drop-down buttons are two independent fields, each
          // with its own identifier.
          item = barButtonItemDropDownDefaultSetup;
          break;
        case EclipseRibbonItemID.DropDownMaskSetup:
          item = barButtonItemDropDownMaskSetup;
          break;
        case EclipseRibbonItemID.ExportJob:
          // Job and scanner-profile export and import are four separate buttons.
          // ApplicationMenuExport and ApplicationMenuImport, lower down, return sub item fields
          // instead of these buttons.
          item = barButtonItemExportJob;
          break;
        case EclipseRibbonItemID.ExportScannerProfiles:
          item = barButtonItemExportScannerProfiles;
          break;
        case EclipseRibbonItemID.Help:
          // Help has four identifiers: Help, HelpContents, HelpIndex and HelpSearch. Each returns
          // its own button. ImprintingHelp further down reads a fifth, separate field.
          item = barButtonItemHelp;
          break;
        case EclipseRibbonItemID.HelpContents:
          item = barButtonItemHelpContents;
          break;
        case EclipseRibbonItemID.HelpIndex:
          item = barButtonItemHelpIndex;
          break;
        case EclipseRibbonItemID.HelpSearch:
          item = barButtonItemHelpSearch;
          break;
        case EclipseRibbonItemID.ImportJob:
          item = barButtonItemImportJob;
          break;
        case EclipseRibbonItemID.ImportScannerProfiles:
          item = barButtonItemImportScannerProfiles;
          break;
        // This is a rescan setting even though it sits among the imprinting cases. Its item is
        // separate from the imprinting items that follow.
        case EclipseRibbonItemID.RescanSettingsImprinterOnOff:
          item = barButtonItemRescanSettingsImprinterOnOff;
          break;
        case EclipseRibbonItemID.Imprinting:
          // Imprinting identifiers map one to one onto button fields. There are eight annotation
          // orientation buttons, horizontal and vertical each combined with down, left, right and
          // up, and each identifier reads exactly one of them.
          item = barButtonItemImprinting;
          break;
        case EclipseRibbonItemID.ImprintingAnnotation:
          item = barButtonItemImprintingAnnotation;
          break;
        case EclipseRibbonItemID.ImprintingAnnotationHorizontalDown:
          item = barButtonItemImprintingAnnotationHorizontalDown;
          break;
        case EclipseRibbonItemID.ImprintingAnnotationHorizontalLeft:
          item = barButtonItemImprintingAnnotationHorizontalLeft;
          break;
        case EclipseRibbonItemID.ImprintingAnnotationHorizontalRight:
          item = barButtonItemImprintingAnnotationHorizontalRight;
          break;
        case EclipseRibbonItemID.ImprintingAnnotationHorizontalUp:
          item = barButtonItemImprintingAnnotationHorizontalUp;
          break;
        case EclipseRibbonItemID.ImprintingAnnotationSansSerif:
          // Sans-serif and serif are two separate fields. This method does not keep them exclusive
          // of each other; it only hands out the item that was asked for.
          item = barButtonItemImprintingAnnotationSansSerif;
          break;
        case EclipseRibbonItemID.ImprintingAnnotationSerif:
          item = barButtonItemImprintingAnnotationSerif;
          break;
        case EclipseRibbonItemID.ImprintingAnnotationTransparent:
          // The transparent and white annotation buttons are separate fields. The container for
          // them is returned for ImprintingAnnotationBackground further down.
          item = barButtonItemImprintingAnnotationTransparent;
          break;
        case EclipseRibbonItemID.ImprintingAnnotationVerticalDown:
          item = barButtonItemImprintingAnnotationVerticalDown;
          break;
        case EclipseRibbonItemID.ImprintingAnnotationVerticalLeft:
          item = barButtonItemImprintingAnnotationVerticalLeft;
          break;
        case EclipseRibbonItemID.ImprintingAnnotationVerticalRight:
          item = barButtonItemImprintingAnnotationVerticalRight;
          break;
        case EclipseRibbonItemID.ImprintingAnnotationVerticalUp:
          item = barButtonItemImprintingAnnotationVerticalUp;
          break;
        case EclipseRibbonItemID.ImprintingAnnotationWhite:
          item = barButtonItemImprintingAnnotationWhite;
          break;
        case EclipseRibbonItemID.ImprintingBatchName:
          // The batch name, job name, user name and user text imprint buttons are scattered
          // through this block. Because case order is irrelevant, each one is still found only by
          // its exact identifier.
          item = barButtonItemImprintingBatchName;
          break;
        case EclipseRibbonItemID.ImprintingBold:
          item = barButtonItemImprintingBold;
          break;
        case EclipseRibbonItemID.ImprintingCounter:
          // The plain counter, the counter with leading spaces and the counter with leading zeroes
          // are three buttons. The start number, step and length are edit items, reached through
          // their own BarEditItem identifiers lower down.
          item = barButtonItemImprintingCounter;
          break;
        case EclipseRibbonItemID.ImprintingCounterWithLeadingSpaces:
          item = barButtonItemImprintingCounterWithLeadingSpaces;
          break;
        case EclipseRibbonItemID.ImprintingCounterWithLeadingZeroes:
          item = barButtonItemImprintingCounterWithLeadingZeroes;
          break;
        case EclipseRibbonItemID.ImprintingDDMMMYYYY:
          // Each date and time format, DDMMMYYYY, HHMM, HHMMSS, MMDDYY, YYMMDD and YYYYMMDD, has
          // its own button. The method picks no format by default, so the caller has to pass the
          // exact format identifier.
          item = barButtonItemImprintingDDMMMYYYY;
          break;
        case EclipseRibbonItemID.ImprintingDown:
          // The imprint position buttons Down, Left, Right and Up each read their own field. They
          // are separate from the eight annotation orientation buttons above.
          item = barButtonItemImprintingDown;
          break;
        case EclipseRibbonItemID.ImprintingHelp:
          item = barButtonItemImprintingHelp;
          break;
        case EclipseRibbonItemID.ImprintingHHMM:
          item = barButtonItemImprintingHHMM;
          break;
        case EclipseRibbonItemID.ImprintingHHMMSS:
          item = barButtonItemImprintingHHMMSS;
          break;
        case EclipseRibbonItemID.ImprintingIncrementCounterAcrossBatches:
          // This button is separate from the counter format buttons above. Asking for it returns
          // only this toggle, not the counter items.
          item = barButtonItemImprintingIncrementCounterAcrossBatches;
          break;
        case EclipseRibbonItemID.ImprintingJobName:
          item = barButtonItemImprintingJobName;
          break;
        case EclipseRibbonItemID.ImprintingLeft:
          item = barButtonItemImprintingLeft;
          break;
        case EclipseRibbonItemID.ImprintingMMDDYY:
          item = barButtonItemImprintingMMDDYY;
          break;
        case EclipseRibbonItemID.ImprintingRight:
          item = barButtonItemImprintingRight;
          break;
        case EclipseRibbonItemID.ImprintingUp:
          item = barButtonItemImprintingUp;
          break;
        case EclipseRibbonItemID.ImprintingUserName:
          item = barButtonItemImprintingUserName;
          break;
        case EclipseRibbonItemID.ImprintingUserText:
          item = barButtonItemImprintingUserText;
          break;
        case EclipseRibbonItemID.ImprintingYYMMDD:
          item = barButtonItemImprintingYYMMDD;
          break;
        case EclipseRibbonItemID.ImprintingYYYYMMDD:
          item = barButtonItemImprintingYYYYMMDD;
          break;
        case EclipseRibbonItemID.IndexKeyfromImage:
          // This identifier reads one button field directly and has no toolbar or null path.
          item = barButtonItemIndexKeyfromImage;
          break;
        case EclipseRibbonItemID.IndexSetupBarcodeOrientation000:
          // The barcode orientation identifiers end in 000, 180, 270 and 90. The 90 has no leading
          // zero here, while the scan-setting rotations below use 090, so the two families do not
          // share the same suffixes.
          item = barButtonItemIndexSetupBarcodeOrientation000;
          break;
        case EclipseRibbonItemID.IndexSetupBarcodeOrientation180:
          item = barButtonItemIndexSetupBarcodeOrientation180;
          break;
        case EclipseRibbonItemID.IndexSetupBarcodeOrientation270:
          item = barButtonItemIndexSetupBarcodeOrientation270;
          break;
        case EclipseRibbonItemID.IndexSetupBarcodeOrientation90:
          item = barButtonItemIndexSetupBarcodeOrientation90;
          break;
        case EclipseRibbonItemID.IndexSetupBarCodeQualityGood:
          // Barcode quality has three buttons, good, normal and poor. Each identifier reads a
          // different field.
          item = barButtonItemIndexSetupBarCodeQualityGood;
          break;
        case EclipseRibbonItemID.IndexSetupBarCodeQualityNormal:
          item = barButtonItemIndexSetupBarCodeQualityNormal;
          break;
        case EclipseRibbonItemID.IndexSetupBarCodeQualityPoor:
          item = barButtonItemIndexSetupBarCodeQualityPoor;
          break;
        case EclipseRibbonItemID.IndexSetupTypeSetup:
          // IndexSetupTypeSetup returns a button. The index setup type edit item is a separate
          // field, returned for BarEditItemIndexSetupType.
          item = barButtonItemIndexSetupTypeSetup;
          break;
        case EclipseRibbonItemID.JobSettingsBrowBatchPath:
          // The JobSettingsBrowBatchPath button is a separate field from the edit item returned
          // for BarEditItemJobSettingsBatchPath.
          item = barButtonItemJobSettingsBrowBatchPath;
          break;
        case EclipseRibbonItemID.JobSettingsIndexFieldX:
          item = barButtonItemJobSettingsIndexFieldX;
          break;
        case EclipseRibbonItemID.MasterImageColorModeColor:
          // Master image color mode has three buttons, color, grayscale and off. Its container is
          // returned separately for MasterImageColorMode, near the sub item block.
          item = barButtonItemMasterImageColorModeColor;
          break;
        case EclipseRibbonItemID.MasterImageColorModeGrayscale:
          item = barButtonItemMasterImageColorModeGrayscale;
          break;
        case EclipseRibbonItemID.MasterImageColorModeOff:
          item = barButtonItemMasterImageColorModeOff;
          break;
        case EclipseRibbonItemID.MasterImageSaveMode:
          item = barButtonItemMasterImageSaveMode;
          break;
        case EclipseRibbonItemID.NewBatch:
          // NewBatch, Next, Close and Suspend each return a button field. Close is a different
          // identifier from CloseJob above and reads a different field.
          item = barButtonItemNewBatch;
          break;
        case EclipseRibbonItemID.Next:
          item = barButtonItemNext;
          break;
        case EclipseRibbonItemID.Close:
          item = barButtonItemClose;
          break;
        case EclipseRibbonItemID.Suspend:
          item = barButtonItemSuspend;
          break;
        case EclipseRibbonItemID.NewDocument:
          // NewDocument and NewDocumentSmallButton read two fields. Code that updates the
          // new-document command has to ask for both identifiers to reach both items.
          item = barButtonItemNewDocument;
          break;
        case EclipseRibbonItemID.NewDocumentSmallButton:
          item = barButtonItemNewDocumentSmallButton;
          break;
        case EclipseRibbonItemID.NewJob:
          item = barButtonItemNewJob;
          break;
        case EclipseRibbonItemID.NewScanProfile:
          // The plain NewScanProfile identifier maps to a field of this form.
          // NewScanProfileButton, just below, is looked up in the toolbar instead, so the two
          // identifiers reach different items.
          item = barButtonItemNewScanProfile;
          break;
        case EclipseRibbonItemID.NewScanProfileButton:
          // Resolved by the express scan profile toolbar, which knows it by its _TOOLSTRIP identifier.
          item = expressScanProfileToolbar.GetBarItem(EclipseRibbonItemID.ID_SCANPROFILE_NEW_TOOLSTRIP);
          break;
        case EclipseRibbonItemID.OpenJob:
          item = barButtonItemOpenJob;
          break;
        case EclipseRibbonItemID.PublishJob:
          // Publishing has three buttons here. The publish sub item, barSubItemPublish, is
          // returned for ApplicationMenuPublish instead.
          item = barButtonItemPublishJob;
          break;
        case EclipseRibbonItemID.PublishJobAsTemplate:
          item = barButtonItemPublishJobAsTemplate;
          break;
        case EclipseRibbonItemID.PublishScanProfiles:
          item = barButtonItemPublishScanProfiles;
          break;
        case EclipseRibbonItemID.PageEditingCrop:
          // Crop, crop submit and crop cancel are three separate buttons. This method does not tie
          // their states together; it only returns the one requested.
          item = barButtonItemPageEditingCrop;
          break;
        case EclipseRibbonItemID.PageEditingCropSubmit:
          item = barButtonItemPageEditingCropSubmit;
          break;
        case EclipseRibbonItemID.PageEditingCropCancel:
          item = barButtonItemPageEditingCropCancel;
          break;
        case EclipseRibbonItemID.PageEditingRotate180:
          // Rotate 180, rotate left and rotate right are page-editing buttons. They are separate
          // from the VRS rotation track bars and from the scan-setting rotation buttons.
          item = barButtonItemPageEditingRotate180;
          break;
        case EclipseRibbonItemID.PageEditingRotateLeft:
          item = barButtonItemPageEditingRotateLeft;
          break;
        case EclipseRibbonItemID.PageEditingRotateRight:
          item = barButtonItemPageEditingRotateRight;
          break;
        case EclipseRibbonItemID.PageEditingSelectRectangle:
          item = barButtonItemPageEditingSelectRectangle;
          break;
        case EclipseRibbonItemID.Paste:
          item = barButtonItemPaste;
          break;
        case EclipseRibbonItemID.Print:
          item = barButtonItemPrint;
          break;
        case EclipseRibbonItemID.Properties:
          item = barButtonItemProperties;
          break;
        case EclipseRibbonItemID.Redo:
          // Redo reads its own field here, and Undo is handled much lower down. The two are found
          // independently.
          item = barButtonItemRedo;
          break;
        case EclipseRibbonItemID.RegisterNow:
          // RegisterNow and RegistrationRegister read different fields, barButtonItemRegisterNow
          // and barButtonItemRegister. Activate and deactivate follow with their own fields.
          item = barButtonItemRegisterNow;
          break;
        case EclipseRibbonItemID.RegistrationActivate:
          item = barButtonItemActivate;
          break;
        case EclipseRibbonItemID.RegistrationDeactivate:
          item = barButtonItemDeactivate;
          break;
        case EclipseRibbonItemID.RegistrationRegister:
          item = barButtonItemRegister;
          break;
        case EclipseRibbonItemID.ReleaseBatch:
          item = barButtonItemReleaseBatch;
          break;
        case EclipseRibbonItemID.ReleaseWithoutExport:
          item = barButtonItemAutoExport;
          break;
        case EclipseRibbonItemID.ReleaseScript:
          // The ReleaseScript identifier returns the setup button. The edit item for the release
          // script is a separate field, returned for BarEditItemReleaseScript.
          item = barButtonItemReleaseScriptSetup;
          break;
        case EclipseRibbonItemID.RemoveJobsFromList:
          item = barButtonItemRenameJob;
          break;
        case EclipseRibbonItemID.barButtonItemRenameScanProfile:
          // Renaming a scan profile is resolved by the toolbar under ID_SCANPROFILE_RENAME. No
          // field of this form is read for it, so the result rests entirely on what the toolbar
          // returns.
          item = expressScanProfileToolbar.GetBarItem(EclipseRibbonItemID.ID_SCANPROFILE_RENAME);
          break;
        case EclipseRibbonItemID.RescanExpressScanProfiles:
          // The express scan profile list used for rescanning also belongs to the toolbar, not to
          // this form.
          item = expressScanProfileToolbar.GetBarItem(EclipseRibbonItemID.RescanExpressScanProfiles);
          break;
        case EclipseRibbonItemID.RescanMultifeed:
          // RescanMultifeed, Rescan and RescanInsert each read their own button field. None of
          // them involves the toolbar.
          item = barButtonItemRescanMultifeed;
          break;
        case EclipseRibbonItemID.Rescan:
          item = barButtonItemRescan;
          break;
        case EclipseRibbonItemID.RescanInsert:
          item = barButtonItemRescanInsert;
          break;
        case EclipseRibbonItemID.RescanSettingsBothSides:
          // The rescan settings cover both sides, one side, fast and slow feeding, ADF, flatbed
          // and multifeed detect. They resemble the ScanSettings cases lower down but read
          // separate fields.
          item = barButtonItemRescanSettingsBothSides;
          break;
        case EclipseRibbonItemID.RescanSettingsFastFeeding:
          item = barButtonItemRescanSettingsFastFeeding;
          break;
        case EclipseRibbonItemID.RescanSettingsADF:
          item = barButtonItemRescanSettingsADF;
          break;
        case EclipseRibbonItemID.RescanSettingsFlatbed:
          item = barButtonItemRescanSettingsFlatbed;
          break;
        case EclipseRibbonItemID.RescanSettingsMultifeedDetect:
          item = barButtonItemRescanSettingsMultifeedDetect;
          break;
        case EclipseRibbonItemID.RescanSettingsOneSide:
          item = barButtonItemRescanSettingsOneSide;
          break;
        case EclipseRibbonItemID.RescanSettingsSlowFeeding:
          item = barButtonItemRescanSettingsSlowFeeding;
          break;
        case EclipseRibbonItemID.SaveJobAs:
          // Save job as and save job as template are two buttons. They do not share a field with
          // the scan profile save items that follow.
          item = barButtonItemSaveJobAs;
          break;
        case EclipseRibbonItemID.SaveJobAsTemplate:
          item = barButtonItemSaveJobAsTemplate;
          break;
        case EclipseRibbonItemID.SaveScanProfile:
          // SaveScanProfile maps to a field of this form. SaveScanProfileButton and
          // SaveScanProfileAsButton go through the toolbar.
          item = barButtonItemSaveScanProfile;
          break;
        case EclipseRibbonItemID.SaveScanProfileButton:
          // SaveScanProfileButton passes ID_SCANPROFILE_SAVE_TOOLSTRIP to the toolbar and
          // SaveScanProfileAsButton passes ID_SCANPROFILE_SAVE_AS_TOOLSTRIP, so the two toolbar
          // lookups stay distinct.
          item = expressScanProfileToolbar.GetBarItem(EclipseRibbonItemID.ID_SCANPROFILE_SAVE_TOOLSTRIP);
          break;
        case EclipseRibbonItemID.SaveScanProfileAs:
          // Like SaveScanProfile, the plain SaveScanProfileAs identifier reads a field of this
          // form rather than asking the toolbar.
          item = barButtonItemSaveScanProfileAs;
          break;
        case EclipseRibbonItemID.SaveScanProfileAsButton:
          item = expressScanProfileToolbar.GetBarItem(EclipseRibbonItemID.ID_SCANPROFILE_SAVE_AS_TOOLSTRIP);
          break;
        case EclipseRibbonItemID.ScanAll:
          // ScanAll and ScanOne are two button fields. StopScan, much lower down, is handled by
          // its own case.
          item = barButtonItemScanAll;
          break;
        case EclipseRibbonItemID.ScanOne:
          item = barButtonItemScanOne;
          break;
        case EclipseRibbonItemID.ScanSettingsADF:
          // ScanSettingsADF and ScanSettingsFlatbed, further down, are separate fields. This
          // method does not make them exclusive of each other.
          item = barButtonItemScanSettingsADF;
          break;
        case EclipseRibbonItemID.ScanSettingsAutoDeleteBlankPages:
          item = barButtonItemScanSettingsAutoDeleteBlankPages;
          break;
        case EclipseRibbonItemID.ScanSettingsAutoRotate:
          item = barButtonItemScanSettingsAutoRotate;
          break;
        case EclipseRibbonItemID.ScanSettingsBlankSensitivityBlank:
          // Blank sensitivity has five levels, Blank, Noisy, Normal, VeryBlank and VeryNoisy, each
          // read from its own field. They are listed alphabetically, and that order has no effect
          // on the result.
          item = barButtonItemScanSettingsBlankSensitivityBlank;
          break;
        case EclipseRibbonItemID.ScanSettingsBlankSensitivityNoisy:
          item = barButtonItemScanSettingsBlankSensitivityNoisy;
          break;
        case EclipseRibbonItemID.ScanSettingsBlankSensitivityNormal:
          item = barButtonItemScanSettingsBlankSensitivityNormal;
          break;
        case EclipseRibbonItemID.ScanSettingsBlankSensitivityVeryBlank:
          item = barButtonItemScanSettingsBlankSensitivityVeryBlank;
          break;
        case EclipseRibbonItemID.ScanSettingsBlankSensitivityVeryNoisy:
          item = barButtonItemScanSettingsBlankSensitivityVeryNoisy;
          break;
        case EclipseRibbonItemID.ScanSettingsBothSides:
          item = barButtonItemScanSettingsBothSides;
          break;
        case EclipseRibbonItemID.ScanSettingsCalibrateScanner:
          // Calibrate scanner and clean imprinter are separate maintenance buttons. The
          // maintenance container is returned for ScanSettingsMaintenance in the sub item block.
          item = barButtonItemScanSettingsCalibrateScanner;
          break;
        case EclipseRibbonItemID.ScanSettingsCleanImprinter:
          item = barButtonItemScanSettingsCleanImprinter;
          break;
        case EclipseRibbonItemID.ScanSettingsColorModeAutoDetectColorSetup:
          // The scan color modes auto-detect setup, BW, color and grayscale each return a button.
          // ScanSettingsColorModeInvert comes after the drop-out cases and is also a separate
          // field.
          item = barButtonItemScanSettingsColorModeAutoDetectColorSetup;
          break;
        case EclipseRibbonItemID.ScanSettingsColorModeBW:
          item = barButtonItemScanSettingsColorModeBW;
          break;
        case EclipseRibbonItemID.ScanSettingsColorModeColor:
          item = barButtonItemScanSettingsColorModeColor;
          break;
        case EclipseRibbonItemID.ScanSettingsColorModeGrayscale:
          item = barButtonItemScanSettingsColorModeGrayscale;
          break;
        // Colour drop-out is kept in two independent sets: one for black-and-white scanning and
        // one for grayscale scanning. Each set has an off item and a red, green and blue item. An
        // identifier from the BW set never reaches an item from the Gray set.
        case EclipseRibbonItemID.ScanSettingsColorDropOutOff_ForBW:
          // In each drop-out set the off entry reads a field named barButtonItem, while red, green
          // and blue read fields named barCheckItem. Since the result is typed as BarItem, a
          // caller should test the runtime type of each entry rather than assume one kind for the
          // whole set.
          item = barButtonItemColorDropOutOffForBW;
          break;
        case EclipseRibbonItemID.ScanSettingsRedColorDropOut_ForBW:
          item = barCheckItemRedColorDropOutForBW;
          break;
        case EclipseRibbonItemID.ScanSettingsGreenColorDropOut_ForBW:
          item = barCheckItemGreenColorDropOutForBW;
          break;
        case EclipseRibbonItemID.ScanSettingsBlueColorDropOut_ForBW:
          item = barCheckItemBlueColorDropOutForBW;
          break;
        case EclipseRibbonItemID.ScanSettingsColorDropOutOff_ForGray:
          item = barButtonItemColorDropOutOffForGray;
          break;
        case EclipseRibbonItemID.ScanSettingsRedColorDropOut_ForGray:
          item = barCheckItemRedColorDropOutForGray;
          break;
        case EclipseRibbonItemID.ScanSettingsGreenColorDropOut_ForGray:
          item = barCheckItemGreenColorDropOutForGray;
          break;
        case EclipseRibbonItemID.ScanSettingsBlueColorDropOut_ForGray:
          item = barCheckItemBlueColorDropOutForGray;
          break;
        // This identifier maps to an edit item that holds a value, not to a button.
        case EclipseRibbonItemID.ScanSettingsGrayCompressionLevel:
          item = barEditItemGrayCompressionLevel;
          break;
        case EclipseRibbonItemID.ScanSettingsColorModeInvert:
          item = barButtonItemScanSettingsColorModeInvert;
          break;
        case EclipseRibbonItemID.ScanSettingsDetectColorColorSensitivity:
          // The two detect-color buttons, color sensitivity and ignore colored backgrounds, read
          // separate fields. They are separate again from the AnalyzeColor, IgnorePictures and
          // AdvancedClarity items lower down.
          item = barButtonItemScanSettingsDetectColorColorSensitivity;
          break;
        case EclipseRibbonItemID.ScanSettingsDetectColorIgnoreColoredBackgrounds:
          item = barButtonItemScanSettingsDetectColorIgnoreColoredBackgrounds;
          break;
        case EclipseRibbonItemID.ScanSettingsFastFeeding:
          // Fast feeding reads its field here, and slow feeding is handled near the end of the
          // scan settings block. The two speeds are separate fields; their container is returned
          // for ScanSettingsFeederSpeed.
          item = barButtonItemScanSettingsFastFeeding;
          break;
        case EclipseRibbonItemID.ScanSettingsFeedModeSheetbySheet:
          // The four feed modes are sheet by sheet, start when feeding paper, use scanner button
          // and use software scan buttons. Each is a button; the feed-mode timeout and the
          // feed-mode container are reached through other identifiers.
          item = barButtonItemScanSettingsFeedModeSheetbySheet;
          break;
        case EclipseRibbonItemID.ScanSettingsFeedModeStartWhenFeedingPaper:
          item = barButtonItemScanSettingsFeedModeStartWhenFeedingPaper;
          break;
        case EclipseRibbonItemID.ScanSettingsFeedModeUseScannerButton:
          item = barButtonItemScanSettingsFeedModeUseScannerButton;
          break;
        case EclipseRibbonItemID.ScanSettingsFeedModeUseSoftwareScanButtons:
          item = barButtonItemScanSettingsFeedModeUseSoftwareScanButtons;
          break;
        case EclipseRibbonItemID.ScanSettingsFlatbed:
          item = barButtonItemScanSettingsFlatbed;
          break;
        case EclipseRibbonItemID.ScanSettingsIgnoreHolePunches:
          item = barButtonItemScanSettingsIgnoreHolePunches;
          break;
        case EclipseRibbonItemID.ScanSettingsLandscape:
          // Landscape is read here and Portrait a few cases later. They are two fields, and no
          // code here couples them.
          item = barButtonItemScanSettingsLandscape;
          break;
        case EclipseRibbonItemID.ScanSettingsLongPaper:
          // Long paper and continuous paper are two separate buttons, each reached only by its own
          // identifier.
          item = barButtonItemScanSettingsLongPaper;
          break;
        case EclipseRibbonItemID.ScanSettingsContinuousPaper:
          item = barButtonItemScanSettingsContinuousPaper;
          break;
        case EclipseRibbonItemID.ScanSettingsMultifeedActionBeep:
          // The beep and stop multifeed actions are buttons. The container for them is returned
          // for ScanSettingsMultifeedAction, and the sensitivity edit item for
          // ScanSettingsMultifeedSensitivity.
          item = barButtonItemScanSettingsMultifeedActionBeep;
          break;
        case EclipseRibbonItemID.ScanSettingsMultifeedActionStop:
          item = barButtonItemScanSettingsMultifeedActionStop;
          break;
        case EclipseRibbonItemID.ScanSettingsMultifeedDetect:
          item = barButtonItemScanSettingsMultifeedDetect;
          break;
        case EclipseRibbonItemID.ScanSettingsOneSide:
          item = barButtonItemScanSettingsOneSide;
          break;
        case EclipseRibbonItemID.ScanSettingsPortrait:
          item = barButtonItemScanSettingsPortrait;
          break;
        case EclipseRibbonItemID.ScanSettingsFrontSideRotate000:
          // Front and back side rotation each have four buttons, 000, 090, 180 and 270. For
          // example, a back side angle of 180 needs ScanSettingsBackSideRotate180, because the
          // method does no arithmetic on angles.
          item = barButtonItemScanSettingsFrontSideRotate000;
          break;
        case EclipseRibbonItemID.ScanSettingsFrontSideRotate090:
          item = barButtonItemScanSettingsFrontSideRotate090;
          break;
        case EclipseRibbonItemID.ScanSettingsFrontSideRotate180:
          item = barButtonItemScanSettingsFrontSideRotate180;
          break;
        case EclipseRibbonItemID.ScanSettingsFrontSideRotate270:
          item = barButtonItemScanSettingsFrontSideRotate270;
          break;
        case EclipseRibbonItemID.ScanSettingsBackSideRotate000:
          item = barButtonItemScanSettingsBackSideRotate000;
          break;
        case EclipseRibbonItemID.ScanSettingsBackSideRotate090:
          item = barButtonItemScanSettingsBackSideRotate090;
          break;
        case EclipseRibbonItemID.ScanSettingsBackSideRotate180:
          item = barButtonItemScanSettingsBackSideRotate180;
          break;
        case EclipseRibbonItemID.ScanSettingsBackSideRotate270:
          item = barButtonItemScanSettingsBackSideRotate270;
          break;
        // AutoResolve maps to a sub item, which is a container, and not to a button of its own.
        case EclipseRibbonItemID.ScanSettingsAutoResolve:
          item = barSubItemAutoResolve;
          break;
        case EclipseRibbonItemID.ScanSettingsResetCleanRollerCounter:
          // The reset-clean and reset-replace roller counter buttons are separate from the counter
          // edit items returned for BarEditItemScanSettingsCleanRollerCounter and
          // BarEditItemScanSettingsReplaceRollerCounter.
          item = barButtonItemScanSettingsResetCleanRollerCounter;
          break;
        case EclipseRibbonItemID.ScanSettingsResetReplaceRollerCounter:
          item = barButtonItemScanSettingsResetReplaceRollerCounter;
          break;
        case EclipseRibbonItemID.ScanSettingsRestoreFactoryCalibration:
          item = barButtonItemScanSettingsRestoreFactoryCalibration;
          break;
        case EclipseRibbonItemID.ScanSettingsSaveScannerInfo:
          item = barButtonItemScanSettingsSaveScannerInfo;
          break;
        case EclipseRibbonItemID.ScanSettingsSelectScanner:
          item = barButtonItemScanSettingsSelectScanner;
          break;
        case EclipseRibbonItemID.ScanSettingsSleepModeOff:
          // Sleep mode off and on are two buttons. The sleep-mode timeout edit item and the
          // sleep-mode container each have their own identifiers lower in the switch.
          item = barButtonItemScanSettingsSleepModeOff;
          break;
        case EclipseRibbonItemID.ScanSettingsSleepModeOn:
          item = barButtonItemScanSettingsSleepModeOn;
          break;
        case EclipseRibbonItemID.ScanSettingsSlowFeeding:
          item = barButtonItemScanSettingsSlowFeeding;
          break;
        case EclipseRibbonItemID.StopScan:
          item = barButtonItemStopScan;
          break;
        case EclipseRibbonItemID.Undo:
          item = barButtonItemUndo;
          break;
        case EclipseRibbonItemID.ViewerModeCompactThumbnail:
          // The four viewer modes, compact thumbnail, single image, thumbnail and VRS, each read
          // one field. Nothing in this method keeps only one of them selected.
          item = barButtonItemViewerModeCompactThumbnail;
          break;
        case EclipseRibbonItemID.ViewerModeSingleImage:
          item = barButtonItemViewerModeSingleImage;
          break;
        case EclipseRibbonItemID.ViewerModeThumbnail:
          item = barButtonItemViewerModeThumbnail;
          break;
        case EclipseRibbonItemID.ViewerModeVRS:
          item = barButtonItemViewerModeVRS;
          break;
        case EclipseRibbonItemID.ViewModeMagnifier:
          // ViewModeMagnifier and ViewToolMagnifier both name a magnifier but read different
          // fields, barButtonItemViewModeMagnifier and barButtonItemViewToolMagnifier.
          item = barButtonItemViewModeMagnifier;
          break;
        case EclipseRibbonItemID.ViewModePan:
          item = barButtonItemViewModePan;
          break;
        case EclipseRibbonItemID.ViewModeZoomOnRectangle:
          item = barButtonItemViewModeZoomOnRectangle;
          break;
        case EclipseRibbonItemID.ViewToolMagnifier:
          item = barButtonItemViewToolMagnifier;
          break;
        case EclipseRibbonItemID.ViewToolSelect:
          item = barButtonItemViewToolSelect;
          break;
        case EclipseRibbonItemID.VRSAutoRotate:
          item = barButtonItemVRSAutoRotate;
          break;
        case EclipseRibbonItemID.VRSColorCorrectionsBackgroundtoWhite:
          // The VRS identifiers fall into a Corrections family and a Scan family, with
          // ColorCorrections and ColorScan for color. Each identifier reads a field from its own
          // family only.
          item = barButtonItemVRSColorCorrectionsBackgroundtoWhite;
          break;
        case EclipseRibbonItemID.VRSColorCorrectionsSmoothing:
          item = barButtonItemVRSColorCorrectionsSmoothing;
          break;
        case EclipseRibbonItemID.VRSColorCorrectionsSwitchToBlackAndWhite:
          // The switch-to identifiers spell out BlackAndWhite and Grayscale, while their fields
          // end in BW and Gray. These cases are the only link between the identifier names and the
          // field names.
          item = barButtonItemVRSColorCorrectionsSwitchToBW;
          break;
        case EclipseRibbonItemID.VRSColorCorrectionsSwitchToColor:
          item = barButtonItemVRSColorCorrectionsSwitchToColor;
          break;
        case EclipseRibbonItemID.VRSColorCorrectionsSwitchToGrayscale:
          item = barButtonItemVRSColorCorrectionsSwitchToGray;
          break;
        case EclipseRibbonItemID.VRSColorScanBackgroundtoWhite:
          item = barButtonItemVRSColorScanBackgroundtoWhite;
          break;
        case EclipseRibbonItemID.VRSColorScanDetectColor:
          item = barButtonItemVRSColorScanDetectColor;
          break;
        case EclipseRibbonItemID.VRSColorScanDetectSmallColorObjects:
          item = barButtonItemVRSColorScanDetectSmallColorObjects;
          break;
        case EclipseRibbonItemID.VRSColorScanSmoothing:
          item = barButtonItemVRSColorScanSmoothing;
          break;
        case EclipseRibbonItemID.VRSColorScanSnaptoWhite:
          item = barButtonItemVRSColorScanSnaptoWhite;
          break;
        case EclipseRibbonItemID.VRSCorrectionsAutoCrop:
          // Auto crop, deskew, edge cleanup, edge fill and hole punch removal each have a
          // Corrections button. On the scan side, edge fill is reached through
          // ScanSettingsEdgeFillButton, not through a VRSScan identifier.
          item = barButtonItemVRSCorrectionsAutoCrop;
          break;
        case EclipseRibbonItemID.VRSCorrectionsDeskew:
          item = barButtonItemVRSCorrectionsDeskew;
          break;
        case EclipseRibbonItemID.VRSCorrectionsEdgeCleanup:
          item = barButtonItemVRSCorrectionsEdgeCleanup;
          break;
        case EclipseRibbonItemID.VRSCorrectionsEdgeFill:
          item = barButtonItemVRSCorrectionsEdgeFill;
          break;
        case EclipseRibbonItemID.VRSCorrectionsHolePunchRemoval:
          item = barButtonItemVRSCorrectionsHolePunchRemoval;
          break;
        case EclipseRibbonItemID.VRSCorrectionsReset:
          item = barButtonItemVRSCorrectionsReset;
          break;
        case EclipseRibbonItemID.VRSScanAutoCrop:
          // The VRSScan buttons mirror the corrections list above but read their own fields. The
          // scan and correction versions of an option are two separate items.
          item = barButtonItemVRSScanAutoCrop;
          break;
        case EclipseRibbonItemID.VRSScanDeskew:
          item = barButtonItemVRSScanDeskew;
          break;
        case EclipseRibbonItemID.VRSScanEdgeCleanup:
          item = barButtonItemVRSScanEdgeCleanup;
          break;
        case EclipseRibbonItemID.VRSScanHolePunchRemoval:
          item = barButtonItemVRSScanHolePunchRemoval;
          break;
        case EclipseRibbonItemID.VRSScanReset:
          item = barButtonItemVRSScanReset;
          break;
        case EclipseRibbonItemID.ZoomModeFullSize:
          // The four zoom modes, full size, horizontal fit, vertical fit and page fit, each read
          // one button field.
          item = barButtonItemZoomModeFullSize;
          break;
        case EclipseRibbonItemID.ZoomModeHorizontalFit:
          item = barButtonItemZoomModeHorizontalFit;
          break;
        case EclipseRibbonItemID.ZoomModeVerticalFit:
          item = barButtonItemZoomModeVerticalFit;
          break;
        case EclipseRibbonItemID.ZoomModePageFit:
          item = barButtonItemZoomModePageFit;
          break;
        case EclipseRibbonItemID.ScanSettings:
          // ScanSettings and the four VRS settings identifiers return buttons. They are separate
          // from the sub items and edit items that hold the individual options.
          item = barButtonItemScanSettings;
          break;
        case EclipseRibbonItemID.VRSScanSettings:
          item = barButtonItemVRSScanSettings;
          break;
        case EclipseRibbonItemID.VRSScanColorSettings:
          item = barButtonItemVRSScanColorSettings;
          break;
        case EclipseRibbonItemID.VRSCorrectionsSettings:
          item = barButtonItemVRSCorrectionsSettings;
          break;
        case EclipseRibbonItemID.VRSCorrectionsColorSettings:
          item = barButtonItemVRSCorrectionsColorSettings;
          break;
        // The profile combo is the toolbar's ID_SCAN_IMAGES_PROFILENAME box. The show, hide and
        // remove variants of the profile toolbar are resolved by the toolbar with the same
        // identifier. The result depends on what that toolbar exposes.
        case EclipseRibbonItemID.ScanProfileCombo:
          item = expressScanProfileToolbar.GetBarItem(EclipseRibbonItemID.ID_SCAN_IMAGES_PROFILENAME);
          break;
        case EclipseRibbonItemID.ScanProfileToolBarAndHideButtons:
          // Each of these four cases passes its own identifier straight through, so the toolbar
          // receives the same enum value that the caller supplied.
          item = expressScanProfileToolbar.GetBarItem(EclipseRibbonItemID.ScanProfileToolBarAndHideButtons);
          break;
        case EclipseRibbonItemID.ScanProfileToolBarAndHideCombo:
          item = expressScanProfileToolbar.GetBarItem(EclipseRibbonItemID.ScanProfileToolBarAndHideCombo);
          break;
        case EclipseRibbonItemID.ScanProfileToolbarAndRemoveButtons:
          item = expressScanProfileToolbar.GetBarItem(EclipseRibbonItemID.ScanProfileToolbarAndRemoveButtons);
          break;
        case EclipseRibbonItemID.ScanProfileToolBarAndRemoveCombo:
          item = expressScanProfileToolbar.GetBarItem(EclipseRibbonItemID.ScanProfileToolBarAndRemoveCombo);
          break;
        // Several detect-colour options have two identifiers that reach two different items.
        // AnalyzeColor goes to the scan-settings item, while the ChckBox identifier further down
        // goes to barCheckItemAnalyzeColor. The same split applies to IgnorePictures and
        // AdvancedClarity, so a change to one item does not carry over to its twin.
        case EclipseRibbonItemID.ScanSettingsDetectColor_AnalyzeColor:
          item = barCheckItemAnalyzeColor_ScanSetting;
          break;
        case EclipseRibbonItemID.ScanSettingsOutofpaper:
          // The four scanner-condition check items, Outofpaper, Paperjam, Multifeed and
          // CorverOpen, each return their own field. They are independent of the multifeed detect
          // buttons above.
          item = barCheckItemOutofpaper;
          break;
        case EclipseRibbonItemID.ScanSettingsPaperjam:
          item = barCheckItemPaperjam;
          break;
        case EclipseRibbonItemID.ScanSettingsMultifeed:
          item = barCheckItemMultifeed;
          break;
        case EclipseRibbonItemID.ScanSettingsCorverOpen:
          item = barCheckItemCorverOpen;
          break;
        case EclipseRibbonItemID.ScanSettingsIgnorePictures:
          item = barCheckItemIgnorePictures_ScanSettings;
          break;
        // This is the check-box counterpart of ScanSettingsDetectColor_AnalyzeColor. It maps to a
        // different item from the one above.
        case EclipseRibbonItemID.ScanSettingsDetectColor_AnalyzeColorChckBox:
          item = barCheckItemAnalyzeColor;
          break;
        case EclipseRibbonItemID.ScanSettingsDetecrColor_IgnorePicturesChkBox:
          item = barCheckItemIgnorePictures;
          break;
        // AdvancedClarity maps to the scan-settings item. The Chkbox identifier just below maps to
        // a different item.
        case EclipseRibbonItemID.ScanSettingsDetectColor_AdvancedClarity:
          item = barButtonItemAdvancedClarity_ScanSettings;
          break;
        case EclipseRibbonItemID.ScanSettingsDetectColor_AdvancedClarityChkbox:
          item = barButtonItemAdvancedClarity;
          break;
        case EclipseRibbonItemID.ViewModeTemplate:
          // Template mode and lasso mode are view-mode buttons. They read different fields from
          // the ViewMode magnifier, pan and zoom cases above.
          item = barButtonItemTemplateMode;
          break;
        case EclipseRibbonItemID.ViewModeLasso:
          item = barButtonItemLassoMode;
          break;
        case EclipseRibbonItemID.ZonalOCRKeepZones:
          // Zonal OCR has keep-zones, draw-zone and remove-zone buttons plus two setup buttons,
          // one for ZonalOCR and one for HomeZonalOCROptions. The draw and remove fields carry
          // ViewMode and KFI in their names.
          item = barButtonItemKeepZones;
          break;
        case EclipseRibbonItemID.ZonalOCRDrawZone:
          item = barButtonItemViewModeDrawZone;
          break;
        case EclipseRibbonItemID.ZonalOCRRemoveZone:
          item = barButtonItemKFIRemoveZone;
          break;
        case EclipseRibbonItemID.ZonalOCR:
          item = barButtonItemZonalOCRSetup;
          break;
        case EclipseRibbonItemID.HomeZonalOCROptions:
          item = barButtonItemHomeZonalOCRSetup;
          break;
        // Options has no bar item and returns null.
        case EclipseRibbonItemID.Options:
          item = null;
          break;
        case EclipseRibbonItemID.ChoiceDefaultItems:
          item = barButtonItemChoiceDefaultItems;
          break;
        case EclipseRibbonItemID.PDFOptions:
          // PDFOptions returns the setup button. The PDF options edit item is reached through
          // BarEditItemPDFOptions a few cases further down.
          item = barButtonItemPDFOptionsSetup;
          break;
        case EclipseRibbonItemID.NewValidationScript:
          // New, edit and delete validation script are three buttons, each read from its own
          // field.
          item = barButtonItemNewValidationScript;
          break;
        case EclipseRibbonItemID.EditValidationScript:
          item = barButtonItemEditValidationScript;
          break;
        case EclipseRibbonItemID.DeleteValidationScript:
          item = barButtonItemDeleteValidationScript;
          break;
        case EclipseRibbonItemID.VRSScanDeskewEdges:
          // Deskew by edges and by content are separate buttons in both the Scan and Corrections
          // families, four fields in all. The plain VRSScanDeskew and VRSCorrectionsDeskew buttons
          // above are separate again.
          item = barButtonItemVRSScanDeskewEdges;
          break;
        case EclipseRibbonItemID.VRSScanDeskewContent:
          item = barButtonItemVRSScanDeskewContent;
          break;
        case EclipseRibbonItemID.VRSCorrectionsDeskewEdges:
          item = barButtonItemVRSCorrectionsDeskewEdges;
          break;
        case EclipseRibbonItemID.VRSCorrectionsDeskewContent:
          item = barButtonItemVRSCorrectionsDeskewContent;
          break;
        case EclipseRibbonItemID.ScanSettingsEdgeFillButton:
          item = barButtonItemScanSettingsEdgeFill;
          break;
        case EclipseRibbonItemID.VRSScanMergeSidesButton:
          item = barButtonItemVRSScanMergeSides;
          break;
        case EclipseRibbonItemID.VRSCorrectionsHalftoneButton:
          // Halftone has a Corrections button and a Scan button. The halftone density values are
          // spin and track-bar edit items reached through their own identifiers.
          item = barButtonItemVRSCorrectionsHalftone;
          break;
        case EclipseRibbonItemID.VRSScanHalftoneButton:
          item = barButtonItemVRSScanHalftone;
          break;
        // Identifiers prefixed XtraTab are mapped to null, so no bar item is returned for them
        // here.
        case EclipseRibbonItemID.XtraTabBatchClassesData:
          item = null;
          break;
        case EclipseRibbonItemID.BarEditItemPDFOptions:
          // Most of the cases from here read a field whose name matches the identifier apart from
          // a lowercase first letter. The exceptions are found only by reading the case.
          item = barEditItemPDFOptions;
          break;
        case EclipseRibbonItemID.BarEditItemDocSeparationBarcodeWhenValueChanges:
          item = barEditItemDocSeparationBarcodeWhenValueChanges;
          break;
        case EclipseRibbonItemID.BarCheckItemDocumentSeparationDeletePatchCodeSeparator:
          item = barCheckItemDocumentSeparationDeletePatchCodeSeparator;
          break;
        case EclipseRibbonItemID.BarCheckItemIndexSetupMiniViewer:
          item = barCheckItemIndexSetupMiniViewer;
          break;
        case EclipseRibbonItemID.ScanSettingsEnableBleedThroughDetection:
          item = barCheckItemScanSettingsEnableBleedThroughDetection;
          break;
        case EclipseRibbonItemID.VRSColorScanCheckEditIgnoreBackgrColor:
          // These check edits return edit item fields for ignoring background color and for
          // advanced brightness and contrast in both families. The identifiers say Adv, while the
          // fields say Advanced.
          item = barEditItemCheckEditVRSColorScanIgnoreBackgrColor;
          break;
        case EclipseRibbonItemID.VRSCorrectionsCheckEditAdvBrightness:
          item = barEditItemCheckEditVRSCorrectionsAdvancedBrightness;
          break;
        case EclipseRibbonItemID.VRSCorrectionsCheckEditAdvContrast:
          item = barEditItemCheckEditVRSCorrectionsAdvancedContrast;
          break;
        case EclipseRibbonItemID.VRSScanCheckEditAdvBrightness:
          item = barEditItemCheckEditVRSScanAdvancedBrightness;
          break;
        case EclipseRibbonItemID.VRSScanCheckEditAdvContrast:
          item = barEditItemCheckEditVRSScanAdvancedContrast;
          break;
        case EclipseRibbonItemID.IndexSetupCheckEditBarCodeAsPatch:
          // The three index setup check edits, barcode as patch, rotate based on barcode and show
          // in document title, each read one edit item field.
          item = barEditItemCheckIndexSetupBarCodeAsPatch;
          break;
        case EclipseRibbonItemID.IndexSetupCheckEditRotateBasedOnBarcode:
          item = barEditItemCheckIndexSetupRotateBasedonBarCode;
          break;
        case EclipseRibbonItemID.IndexSetupCheckEditShowInDocTitle:
          item = barEditItemCheckIndexSetupShowInDocTitle;
          break;
        case EclipseRibbonItemID.BarEditItemScanningBatch:
          // The BarEditScanningDocument identifier has no Item in its name but returns
          // barEditItemScanningDocument. The scanning batch edit item is read just before it.
          item = barEditItemScanningBatch;
          break;
        case EclipseRibbonItemID.BarEditScanningDocument:
          item = barEditItemScanningDocument;
          break;
        case EclipseRibbonItemID.BarEditItemCurrentDocument:
          // Current document, current image index and current job each have an edit item field.
          // This method reads them without changing their values.
          item = barEditItemCurrentDocument;
          break;
        case EclipseRibbonItemID.BarEditItemCurrentImageIndex:
          item = barEditItemCurrentImageIndex;
          break;
        case EclipseRibbonItemID.BarEditItemCurrentJob:
          item = barEditItemCurrentJob;
          break;
        case EclipseRibbonItemID.BarEditItemDeleteFirstPage:
          // Delete first page, delete batch after export, create new batch after export and
          // background export are edit items. Each is read from its own field.
          item = barEditItemDeleteFirstPage;
          break;
        case EclipseRibbonItemID.BarEditItemDeleteBatchAfterExport:
          item = barEditItemDeleteBatchAfterExport;
          break;
        case EclipseRibbonItemID.BarEditItemCreateNewBatchAfterExport:
          item = barEditItemCreateNewBatchAfterExport;
          break;
        case EclipseRibbonItemID.BarEditItemBackgroundExport:
          item = barEditItemBackgroundExport;
          break;
        case EclipseRibbonItemID.BarEditItemDefaultProfile:
          // BarEditItemDefaultProfile is a field of this form. The two express profile edit
          // identifiers just below are answered by the toolbar instead.
          item = barEditItemDefaultProfile;
          break;
        // Both express profile edit identifiers are resolved by the toolbar rather than by fields
        // of this form.
        case EclipseRibbonItemID.BarEditItemExpressScanProfile:
          // BarEditItemExpressScanProfile and ScanProfileCombo pass the same toolbar identifier,
          // ID_SCAN_IMAGES_PROFILENAME, so both ask the toolbar for the same item.
          item = expressScanProfileToolbar.GetBarItem(EclipseRibbonItemID.ID_SCAN_IMAGES_PROFILENAME);
          break;
        case EclipseRibbonItemID.BarEditItemProfile:
          item = expressScanProfileToolbar.GetBarItem(EclipseRibbonItemID.BarEditItemProfile);
          break;
        case EclipseRibbonItemID.BarEditItemDocumentSeparationSheetCount:
          item = barEditItemDocumentSeparationSheetCount;
          break;
        case EclipseRibbonItemID.BarEditItemImprintingAnnotationFontResolution:
          // The imprinting edit items are font resolution, font size, offset, start number and
          // string. Each identifier reads the field with the matching name.
          item = barEditItemImprintingAnnotationFontResolution;
          break;
        case EclipseRibbonItemID.BarEditItemImprintingAnnotationFontSize:
          item = barEditItemImprintingAnnotationFontSize;
          break;
        case EclipseRibbonItemID.BarEditItemImprintingOffset:
          item = barEditItemImprintingOffset;
          break;
        case EclipseRibbonItemID.BarEditItemImprintingStartNumber:
          item = barEditItemImprintingStartNumber;
          break;
        case EclipseRibbonItemID.BarEditItemImprintingString:
          item = barEditItemImprintingString;
          break;
        case EclipseRibbonItemID.BarEditItemIndexSetupBarCodeChecksum:
          item = barEditItemIndexSetupBarCodeChecksum;
          break;
        case EclipseRibbonItemID.BarEditItemIndexSetupEntryDefault:
          item = barEditItemIndexSetupEntryDefault;
          break;
        // The custom field and custom type entry-label identifiers map to the barcode value and
        // barcode type edit items. The field names differ from the identifier names, so this line
        // is the only link between them.
        case EclipseRibbonItemID.BarEditItemIndexSetupEntryLabelCustomField:
          item = barEditItemIndexSetupBarCodeValueX;
          break;
        case EclipseRibbonItemID.BarEditItemIndexSetupEntryLabelCustomType:
          item = barEditItemIndexSetupBarCodeTypeX;
          break;
        case EclipseRibbonItemID.BarEditItemIndexSetupEntryLabel:
          // Entry label, entry read-only and type read fields whose names match their identifiers.
          // This is unlike the two custom entry-label cases just above.
          item = barEditItemIndexSetupEntryLabel;
          break;
        case EclipseRibbonItemID.BarEditItemIndexSetupEntryReadOnly:
          item = barEditItemIndexSetupEntryReadOnly;
          break;
        case EclipseRibbonItemID.BarEditItemIndexSetupType:
          item = barEditItemIndexSetupType;
          break;
        case EclipseRibbonItemID.BarEditItemJobSettingsBatchPath:
          item = barEditItemJobSettingsBatchPath;
          break;
        case EclipseRibbonItemID.BarEditItemNextBatchName:
          item = barEditItemNextBatchName;
          break;
        case EclipseRibbonItemID.BarEditItemReleaseScript:
          item = barEditItemReleaseScript;
          break;
        case EclipseRibbonItemID.BarEditItemScanSettingsCleanRollerCounter:
          // The scan settings edit items are clean roller counter, DPI, feed-mode timeout, paper
          // size, replace roller counter and sleep-mode timeout. Each identifier reads one field.
          item = barEditItemScanSettingsCleanRollerCounter;
          break;
        case EclipseRibbonItemID.BarEditItemScanSettingsDPI:
          item = barEditItemScanSettingsDPI;
          break;
        case EclipseRibbonItemID.BarEditItemScanSettingsFeedModeFeedModeTimeOut:
          // This returns barEditItemScanSettingsFeedModeFeedModeTimeOut.
          // BarEditItemSpinScanSettingsFeedModeTimeOut further down returns a different,
          // spin-named field.
          item = barEditItemScanSettingsFeedModeFeedModeTimeOut;
          break;
        case EclipseRibbonItemID.BarEditItemScanSettingsPaperSize:
          item = barEditItemScanSettingsPaperSize;
          break;
        case EclipseRibbonItemID.BarEditItemScanSettingsReplaceRollerCounter:
          item = barEditItemScanSettingsReplaceRollerCounter;
          break;
        case EclipseRibbonItemID.BarEditItemScanSettingsSleepModeTimeOut:
          item = barEditItemScanSettingsSleepModeTimeOut;
          break;
        // Blank-page content sensitivity has both a slider item here and a spin item further down.
        // The two are distinct items, and keeping their values in step is left to the code that
        // uses them.
        case EclipseRibbonItemID.BarEditItemSliderScanSettingsBlPageContentSensitivity:
          item = barEditItemSliderScanSettingsBlPageContentSensitivity;
          break;
        // The VRS adjustments generally appear as pairs: a spin edit in this block and a track bar
        // in the block that follows. Each identifier reaches only its own item.
        case EclipseRibbonItemID.BarEditItemSpinEditVRSAngle:
          item = barEditItemSpinEditVRSAngle;
          break;
        case EclipseRibbonItemID.BarEditItemSpinEditVRSColorCorrectionsSmoothingLevel:
          item = barEditItemSpinEditVRSColorCorrectionsSmoothingLevel;
          break;
        case EclipseRibbonItemID.BarEditItemSpinEditVRSColorScanColorSensitivity:
          item = barEditItemSpinEditVRSColorScanColorSensitivity;
          break;
        case EclipseRibbonItemID.BarEditItemSpinEditVRSColorScanSmallColorSensitivity:
          item = barEditItemSpinEditVRSColorScanSmallColorSensitivity;
          break;
        case EclipseRibbonItemID.BarEditItemSpinEditVRSColorScanSmoothingLevel:
          item = barEditItemSpinEditVRSColorScanSmoothingLevel;
          break;
        case EclipseRibbonItemID.BarEditItemSpinEditVRSCorrectionsBrightness:
          item = barEditItemSpinEditVRSCorrectionsBrightness;
          break;
        case EclipseRibbonItemID.BarEditItemSpinEditVRSCorrectionsContrast:
          item = barEditItemSpinEditVRSCorrectionsContrast;
          break;
        case EclipseRibbonItemID.BarEditItemSpinEditVRSCorrectionsHalftoneDensity:
          item = barEditItemSpinEditVRSCorrectionsHalftoneDensity;
          break;
        case EclipseRibbonItemID.BarEditItemSpinEditVRSScanHalftoneDensity:
          item = barEditItemSpinEditVRSScanHalftoneDensity;
          break;
        case EclipseRibbonItemID.BarEditItemSpinEditVRSCorrectionsGamma:
          item = barEditItemSpinEditVRSCorrectionsGamma;
          break;
        case EclipseRibbonItemID.BarEditItemSpinEditVRSScanBrightness:
          item = barEditItemSpinEditVRSScanBrightness;
          break;
        case EclipseRibbonItemID.BarEditItemSpinEditVRSScanContrast:
          item = barEditItemSpinEditVRSScanContrast;
          break;
        case EclipseRibbonItemID.BarEditItemSpinEditVRSScanGamma:
          item = barEditItemSpinEditVRSScanGamma;
          break;
        case EclipseRibbonItemID.IndexSetupSpinEditMinCharBarCode:
          // The minimum character and minimum length spin items for index setup read two separate
          // fields. Their identifiers start with IndexSetupSpinEdit rather than BarEditItem.
          item = barEditItemSpinIndexSetupMinCharBarcode;
          break;
        case EclipseRibbonItemID.IndexSetupSpinEditMinLength:
          item = barEditItemSpinIndexSetupMinLength;
          break;
        case EclipseRibbonItemID.BarEditItemSpinPageSeparationCounter:
          item = barEditItemSpinPageSeparationCounter;
          break;
        case EclipseRibbonItemID.BarEditItemSpinScanSettingsBLPageContentSensitivity:
          item = barEditItemSpinScanSettingsBlPageContentSensitivity;
          break;
        case EclipseRibbonItemID.BarEditItemSpinScanSettingsFeedModeTimeOut:
          item = barEditItemSpinScanSettingsFeedModeTimeOut;
          break;
        case EclipseRibbonItemID.BarEditItemStatusBarOperationProgress:
          // The status bar progress edit item is read like any other field here. It is separate
          // from the status bar static items lower down.
          item = barEditItemStatusBarOperationProgress;
          break;
        // The track-bar identifiers for VRS scan and VRS corrections reach separate items. A scan
        // setting and its matching correction setting are therefore never the same control.
        case EclipseRibbonItemID.BarEditItemTrackBarImageZoomScale:
          // The zoom scale track bar is separate from the static zoom scale item returned for
          // BarStaticItemImageZoomScale.
          item = barEditItemTrackBarImageZoomScale;
          break;
        case EclipseRibbonItemID.BarEditItemTrackBarVRSColorCorrectionsSmoothingLevel:
          item = barEditItemTrackBarVRSColorCorrectionsSmoothingLevel;
          break;
        case EclipseRibbonItemID.BarEditItemTrackBarVRSColorScanColorSensitivity:
          item = barEditItemTrackBarVRSColorScanColorSensitivity;
          break;
        case EclipseRibbonItemID.BarEditItemTrackBarVRSColorScanSmallColorSensitivity:
          item = barEditItemTrackBarVRSColorScanSmallColorSensitivity;
          break;
        case EclipseRibbonItemID.BarEditItemTrackBarVRSColorScanSmoothingLevel:
          item = barEditItemTrackBarVRSColorScanSmoothingLevel;
          break;
        case EclipseRibbonItemID.BarEditItemTrackBarVRSCorrectionsAdvancedContrast:
          // Advanced contrast, despeckle and thickness have track bars in both families but no
          // spin edit case in the block above.
          item = barEditItemTrackBarVRSCorrectionsAdvancedContrast;
          break;
        case EclipseRibbonItemID.BarEditItemTrackBarVRSCorrectionsBrightness:
          item = barEditItemTrackBarVRSCorrectionsBrightness;
          break;
        case EclipseRibbonItemID.BarEditItemTrackBarVRSCorrectionsContrast:
          item = barEditItemTrackBarVRSCorrectionsContrast;
          break;
        case EclipseRibbonItemID.BarEditItemTrackBarVRSCorrectionsHalftoneDensity:
          item = barEditItemTrackBarVRSCorrectionsHalftoneDensity;
          break;
        case EclipseRibbonItemID.BarEditItemTrackBarVRSScanHalftoneDensity:
          item = barEditItemTrackBarVRSScanHalftoneDensity;
          break;
        case EclipseRibbonItemID.BarEditItemTrackBarVRSCorrectionsGamma:
          item = barEditItemTrackBarVRSCorrectionsGamma;
          break;
        case EclipseRibbonItemID.BarEditItemTrackBarVRSCorrectionsDeSpeckle:
          item = barEditItemTrackBarVRSCorrectionsDeSpeckle;
          break;
        case EclipseRibbonItemID.BarEditItemTrackBarVRSCorrectionsThickness:
          item = barEditItemTrackBarVRSCorrectionsThickness;
          break;
        // Rotation is split across two track bars, one for whole degrees and one for tenths of a
        // degree. The two are separate items and must be read together.
        case EclipseRibbonItemID.BarEditItemTrackBarVRSRotateFullDegrees:
          item = barEditItemTrackBarVRSRotateFullDegrees;
          break;
        case EclipseRibbonItemID.BarEditItemTrackBarVRSRotateTenthsofDegrees:
          // The angle spin edit, BarEditItemSpinEditVRSAngle, is a third separate item. This
          // method does not combine it with either rotation track bar.
          item = barEditItemTrackBarVRSRotateTenthsofDegrees;
          break;
        case EclipseRibbonItemID.BarEditItemTrackBarVRSScanAdvancedContrast:
          // The scan-side track bars mirror the correction-side ones, each reading its own field.
          item = barEditItemTrackBarVRSScanAdvancedContrast;
          break;
        case EclipseRibbonItemID.BarEditItemTrackBarVRSScanBrightness:
          item = barEditItemTrackBarVRSScanBrightness;
          break;
        case EclipseRibbonItemID.BarEditItemTrackBarVRSScanContrast:
          item = barEditItemTrackBarVRSScanContrast;
          break;
        case EclipseRibbonItemID.BarEditItemTrackBarVRSScanDeSpeckle:
          item = barEditItemTrackBarVRSScanDeSpeckle;
          break;
        case EclipseRibbonItemID.BarEditItemTrackBarVRSScanGamma:
          item = barEditItemTrackBarVRSScanGamma;
          break;
        case EclipseRibbonItemID.BarEditItemTrackBarVRSScanThickness:
          item = barEditItemTrackBarVRSScanThickness;
          break;
        case EclipseRibbonItemID.IndexSetupSubListbuttonItemIndexSetupBarCodeType:
          // This sub-list identifier returns barSubItemIndexSetupBarCodeType. That is a sub item
          // field, not a button, despite the word button in the identifier.
          item = barSubItemIndexSetupBarCodeType;
          break;
        case EclipseRibbonItemID.BarListItemMRUJobs:
          // BarListItemMRUJobs returns the list item, while MRUJobs further down returns
          // barSubItemMRUJobs. The two identifiers reach different items.
          item = barListItemMRUJobs;
          break;
        case EclipseRibbonItemID.BarSubItemIndexFieldFormatSetup:
          // Index field format setup, validation dates and validation time each return a sub item
          // field, which is a container rather than a button.
          item = barSubItemIndexFieldFormatSetup;
          break;
        case EclipseRibbonItemID.BarSubItemIndexSetupValidationDates:
          item = barSubItemIndexSetupValidationDates;
          break;
        case EclipseRibbonItemID.BarSubItemIndexSetupValidationTime:
          item = barSubItemIndexSetupValidationTime;
          break;
        // The skin panel identifier on the home status bar returns null. The skin gallery item is
        // reached only through SkinRibbonGalleryBarItemMain.
        case EclipseRibbonItemID.BarEditItemStatusHomeBarSkinPanel:
          item = null;
          break;
        case EclipseRibbonItemID.BarStaticItemBarCodesTutorial:
          // There are four tutorial static items, one without a suffix and ones ending in 1, 2 and
          // 3. Each returns its own field.
          item = barStaticItemBarCodesTutorial;
          break;
        case EclipseRibbonItemID.BarStaticItemBarCodesTutorial1:
          item = barStaticItemBarCodesTutorial1;
          break;
        case EclipseRibbonItemID.BarStaticItemBarCodesTutorial2:
          item = barStaticItemBarCodesTutorial2;
          break;
        case EclipseRibbonItemID.BarStaticItemBarCodesTutorial3:
          item = barStaticItemBarCodesTutorial3;
          break;
        // The container ring identifier has no bar item and returns null.
        case EclipseRibbonItemID.BarStaticItemContainerRing:
          item = null;
          break;
        case EclipseRibbonItemID.BarStaticItemDocumentCount:
          // The document count static item is separate from the total image count and trapped
          // image count items further down.
          item = barStaticItemDocumentCount;
          break;
        // The express scan profile label is also resolved by the toolbar.
        case EclipseRibbonItemID.BarStaticItemExpressScanProfile:
          item = expressScanProfileToolbar.GetBarItem(EclipseRibbonItemID.ID_SCAN_IMAGES_DISPLAYNAME);
          break;
        case EclipseRibbonItemID.BarStaticItemImageZoomScale:
          // This static zoom scale item is the one that pairs by name with the zoom scale track
          // bar above. The two are still separate fields.
          item = barStaticItemImageZoomScale;
          break;
        // Both the sensitivity and label identifiers for multifeed map to static items. The
        // identifier spells Senstivity, but the field it maps to is
        // barStaticItemMultifeedSensitivity.
        case EclipseRibbonItemID.BarStaticItemMultifeedSenstivity:
          item = barStaticItemMultifeedSensitivity;
          break;
        case EclipseRibbonItemID.BarStaticItemMultifeedSensitivityLabel:
          item = barStaticItemMultifeedSensitivityLabel;
          break;
        case EclipseRibbonItemID.BarStaticItemScanSettingsNoiseLevelLabel:
          // The noise level label, scanner model and dummy orientation static items each read one
          // field.
          item = barStaticItemScanSettingsNoiseLevelLabel;
          break;
        case EclipseRibbonItemID.BarStaticItemScanSettingsScannerModel:
          item = barStaticItemScanSettingsScannerModel;
          break;
        case EclipseRibbonItemID.BarStaticItemScanSettingsDummyOrientation:
          item = barStaticItemScanSettingsDummyOrientation;
          break;
        case EclipseRibbonItemID.BarStaticItemStatusBarAutoStatusText:
          // The status bar auto status text and operation items are static items. They are
          // separate from the progress edit item above.
          item = barStaticItemStatusBarAutoStatusText;
          break;
        case EclipseRibbonItemID.BarStaticItemStatusBarOperation:
          item = barStaticItemStatusBarOperation;
          break;
        case EclipseRibbonItemID.BarStaticItemTotalImageCount:
          item = barStaticItemTotalImageCount;
          break;
        case EclipseRibbonItemID.BarStaticItemTrappedImageCount:
          item = barStaticItemTrappedImageCount;
          break;
        case EclipseRibbonItemID.BarStaticItemVRSColorCorrectionsSmoothingHigh:
          // The VRS static items come in scan and corrections pairs for smoothing high, advanced
          // clarity, despeckle and thick. The color scan side adds LotsClr and SmallColor.
          item = barStaticItemVRSColorCorrectionsSmoothingHigh;
          break;
        case EclipseRibbonItemID.BarStaticItemVRSColorScanSmoothingHigh:
          item = barStaticItemVRSColorScanSmoothingHigh;
          break;
        case EclipseRibbonItemID.BarStaticItemVRSColorScanLotsClr:
          item = barStaticItemVRSColorScanLotsClr;
          break;
        case EclipseRibbonItemID.BarStaticItemVRSColorScanSmallColor:
          item = barStaticItemVRSColorScanSmallColor;
          break;
        case EclipseRibbonItemID.BarStaticItemVRSScanAdvancedClarity:
          item = barStaticItemVRSScanAdvancedClarity;
          break;
        case EclipseRibbonItemID.BarStaticItemVRSCorrectionsAdvancedClarity:
          item = barStaticItemVRSCorrectionsAdvancedClarity;
          break;
        case EclipseRibbonItemID.BarStaticItemVRSScanDeSpeckle:
          item = barStaticItemVRSScanDeSpeckle;
          break;
        case EclipseRibbonItemID.BarStaticItemVRSCorrectionsDeSpeckle:
          item = barStaticItemVRSCorrectionsDeSpeckle;
          break;
        case EclipseRibbonItemID.BarStaticItemVRSScanThick:
          item = barStaticItemVRSScanThick;
          break;
        case EclipseRibbonItemID.BarStaticItemVRSCorrectionsThick:
          item = barStaticItemVRSCorrectionsThick;
          break;
        case EclipseRibbonItemID.BarStaticItemDummyIndexFields:
          // BarStaticItemDummyIndexFields and BarStaticItemDummyIndexField differ by one letter
          // and read two different fields.
          item = barStaticItemDummyIndexFields;
          break;
        case EclipseRibbonItemID.BarStaticItemDummyIndexField:
          item = barStaticItemDummyIndexField;
          break;
        // Both XtraTab identifiers here are mapped to null.
        case EclipseRibbonItemID.XtraTabApplicationMenuData:
          item = null;
          break;
        case EclipseRibbonItemID.XtraTabBarCodesData:
          item = null;
          break;
        // ApplicationMenuDeleteSubItem maps to the delete sub menu. ApplicationMenuDelete, near
        // the top, maps to a button, so the two identifiers reach different items.
        case EclipseRibbonItemID.ApplicationMenuDeleteSubItem:
          item = barSubItemApplicationMenuDelete;
          break;
        case EclipseRibbonItemID.ApplicationMenuExport:
          // The application menu export, import, new, open and save identifiers return sub item
          // fields. The ApplicationMenuAbout and ApplicationMenuExit cases at the top return
          // buttons.
          item = barSubItemApplicationMenuExport;
          break;
        case EclipseRibbonItemID.ApplicationMenuImport:
          item = barSubItemApplicationMenuImport;
          break;
        case EclipseRibbonItemID.ApplicationMenuNew:
          item = barSubItemApplicationMenuNew;
          break;
        case EclipseRibbonItemID.ApplicationMenuOpen:
          item = barSubItemApplicationMenuOpen;
          break;
        case EclipseRibbonItemID.ApplicationMenuSave:
          item = barSubItemApplicationMenuSave;
          break;
        case EclipseRibbonItemID.ApplicationMenuPublish:
          item = barSubItemPublish;
          break;
        case EclipseRibbonItemID.BlankSensitivityOptions:
          // BlankSensitivityOptions returns the document-separation blank sensitivity sub item.
          // The identifier has no DocumentSeparation prefix, so only this case links the two.
          item = barSubItemDocumentSeparationBlankSensitivity;
          break;
        case EclipseRibbonItemID.DocumentSeparationPatchCodeSettings:
          item = barSubItemDocumentSeparationPatchCodeSettings;
          break;
        case EclipseRibbonItemID.ImprintingAnnotationBackground:
          // ImprintingAnnotationTextOrientation and ImprintingTextOrientation are two sub item
          // fields. Background, font type and string setup each have their own sub item as well.
          item = barSubItemImprintingAnnotationBackground;
          break;
        case EclipseRibbonItemID.ImprintingAnnotationFontType:
          item = barSubItemImprintingAnnotationFontType;
          break;
        case EclipseRibbonItemID.ImprintingAnnotationTextOrientation:
          item = barSubItemImprintingAnnotationTextOrientation;
          break;
        case EclipseRibbonItemID.ImprintingStringSetup:
          item = barSubItemImprintingStringSetup;
          break;
        case EclipseRibbonItemID.ImprintingTextOrientation:
          item = barSubItemImprintingTextOrientation;
          break;
        // IndexSetupFields maps to an edit item, even though the identifiers around it map to sub
        // items.
        case EclipseRibbonItemID.IndexSetupFields:
          item = barEditItemIndexSetupFields;
          break;
        case EclipseRibbonItemID.MasterImageColorMode:
          // MasterImageColorMode returns the sub item. The three master image color mode buttons
          // are returned by their own identifiers above.
          item = barSubItemMasterImageColorMode;
          break;
        case EclipseRibbonItemID.MRUJobs:
          item = barSubItemMRUJobs;
          break;
        case EclipseRibbonItemID.ScannerInformation:
          item = barSubItemScannerInformation;
          break;
        case EclipseRibbonItemID.ScanSettingsBlankPageDeleteSetup:
          // The scan settings containers are blank page delete setup, feeder setup, feeder speed,
          // feed mode, maintenance and multifeed action. Each reads its own sub item field.
          item = barSubItemScanSettingsBlankPageDeleteSetup;
          break;
        case EclipseRibbonItemID.ScanSettingsFeederSetup:
          item = barSubItemScanSettingsFeederSetup;
          break;
        case EclipseRibbonItemID.ScanSettingsFeederSpeed:
          item = barSubItemScanSettingsFeederSpeed;
          break;
        case EclipseRibbonItemID.ScanSettingsFeedMode:
          item = barSubItemScanSettingsFeedMode;
          break;
        case EclipseRibbonItemID.ScanSettingsMaintenance:
          item = barSubItemScanSettingsMaintenance;
          break;
        case EclipseRibbonItemID.ScanSettingsMultifeedAction:
          item = barSubItemScanSettingsMultifeedAction;
          break;
        // The multifeed sensitivity identifier maps to an edit item, not a sub item, unlike the
        // other ScanSettings entries in this block.
        case EclipseRibbonItemID.ScanSettingsMultifeedSensitivity:
          item = barEditItemMultifeedSensitivity;
          break;
        case EclipseRibbonItemID.ScanSettingsSleepMode:
          item = barSubItemScanSettingsSleepMode;
          break;
        case EclipseRibbonItemID.ScanSettingsTextOrientationFront:
          item = barSubItemScanSettingsTextOrientationFront;
          break;
        case EclipseRibbonItemID.ScanSettingsFrontSideRotation:
          // Front and back side rotation here are the containers. The four angle buttons for each
          // side are returned by the Rotate000 to Rotate270 cases above.
          item = barSubItemScanSettingsFrontSideRotation;
          break;
        case EclipseRibbonItemID.ScanSettingsBackSideRotation:
          item = barSubItemScanSettingsBackSideRotation;
          break;
        case EclipseRibbonItemID.IndexSetupDefaultOdbc:
          // The ODBC and setup defaults for index setup each return a sub item field.
          item = barSubItemIndexSetupDefaultOdbc;
          break;
        case EclipseRibbonItemID.IndexSetupDefaultSetup:
          item = barSubItemIndexSetupDefaultSetup;
          break;
        // This identifier maps to a button, unlike the IndexSetupDefault sub items around it.
        case EclipseRibbonItemID.IndexSetupStickyValue:
          item = barButtonItemIndexSetupStickyValue;
          break;
        case EclipseRibbonItemID.BarCheckEditIndexFieldRequired:
          // The required-field check edit reads its own field. Its identifier starts with
          // BarCheckEdit, a prefix no other case in this switch uses.
          item = barCheckEditIndexFieldRequired;
          break;
        case EclipseRibbonItemID.IndexSetupDefaultImprintedValues:
          // The index setup default containers for imprinted values, document numbers, page
          // counts, dates, times, barcodes and barcode types each read one sub item field.
          item = barSubItemIndexSetupDefaultImprintedValues;
          break;
        case EclipseRibbonItemID.IndexSetupDefaultDocumentNumbers:
          item = barSubItemIndexSetupDefaultDocumentNumbers;
          break;
        case EclipseRibbonItemID.IndexSetupDefaultPageCounts:
          item = barSubItemIndexSetupDefaultPageCounts;
          break;
        case EclipseRibbonItemID.IndexSetupDefaultDates:
          item = barSubItemIndexSetupDefaultDates;
          break;
        case EclipseRibbonItemID.IndexSetupDefaultTimes:
          item = barSubItemIndexSetupDefaultTimes;
          break;
        case EclipseRibbonItemID.IndexSetupDefaultBarCodes:
          item = barSubItemIndexSetupDefaultBarCodes;
          break;
        case EclipseRibbonItemID.IndexSetupDefaultBarCodeTypes:
          item = barSubItemIndexSetupDefaultBarCodeTypes;
          break;
        case EclipseRibbonItemID.DocumentSeperationBarcodeType:
          // This barcode type sub item for document separation is separate from the
          // IndexSetupDefaultBarCodeTypes sub item above.
          item = barSubItemDocumentSeperationBarcodeType;
          break;
        case EclipseRibbonItemID.ImprintingCounterSetup:
          item = barSubItemImprintingCounterSetup;
          break;
        case EclipseRibbonItemID.IndexSetupIndexFieldsButtonsNewDeleteButtons:
          // This case breaks without assigning anything, so the method returns the initial null
          // for it.
          break;
        // The index-setup counter increment and length identifiers map to the imprinting counter's
        // step and length edit items. The identifier names and the field names differ, so this
        // line is the only link between them.
        case EclipseRibbonItemID.BarEditItemIndexSetupCounterIncrement:
          item = barEditItemImprintingCounterStepNumber;
          break;
        case EclipseRibbonItemID.BarEditItemIndexSetupCounterLength:
          item = barEditItemImprintingCounterLength;
          break;
        case EclipseRibbonItemID.BarButtonItemIndexSetupDeleteIndexField:
          // Deleting and creating index fields each return a button. The
          // IndexSetupIndexFieldsButtonsNewDeleteButtons case above returns null instead of either
          // of them.
          item = barButtonItemIndexSetupDeleteIndexField;
          break;
        case EclipseRibbonItemID.IndexSetupNewIndexField:
          item = barButtonItemIndexSetupNewIndexField;
          break;
        case EclipseRibbonItemID.BarEditItemIndexSetupBarCodeFormat:
          // Barcode format, index located on page and index field format return edit items. They
          // are separate from the format sub items that follow.
          item = barEditItemIndexSetupBarCodeFormat;
          break;
        case EclipseRibbonItemID.BarEditItemIndexSetupIndexLocatedOnPage:
          item = barEditItemIndexSetupIndexLocatedOnPage;
          break;
        case EclipseRibbonItemID.BarEditItemIndexFieldFormat:
          item = barEditItemIndexFieldFormat;
          break;
        case EclipseRibbonItemID.IndexSetupBarCodeRelatedEvents:
          // This case also breaks without assigning, so it returns null.
          break;
        case EclipseRibbonItemID.IndexSetupSubListButtonItemIndexSetupBarCodeFormat:
          // The three barcode format sub-list identifiers return the format, dates and time sub
          // items. The date identifier ends in Date, while its field ends in Dates.
          item = barSubItemIndexSetupBarCodeFormat;
          break;
        case EclipseRibbonItemID.IndexSetupSubListButtonItemIndexSetupBarCodeFormatDate:
          item = barSubItemIndexSetupBarCodeFormatDates;
          break;
        case EclipseRibbonItemID.IndexSetupSubListButtonItemIndexSetupBarCodeFormatTime:
          item = barSubItemIndexSetupBarCodeFormatTime;
          break;
        case EclipseRibbonItemID.XtraTabRibbonHomeData:
          // This XtraTab case gives the same null the default branch would give. Listing it
          // changes nothing about the value returned.
          item = null;
          break;
        // The skin gallery item is the only skin-related identifier that returns an actual item.
        case EclipseRibbonItemID.SkinRibbonGalleryBarItemMain:
          item = skinRibbonGalleryBarItemMain;
          break;
        // Any identifier without a case of its own returns null instead of throwing. This includes
        // enum values added later that have no mapping here yet.
        default:
          item = null;
          break;
      }
      // item is a local that starts as null on each call, and every case reaches the caller
      // through this one return. A case that only breaks therefore returns null, never a value
      // left over from an earlier call.
      return (item);
    }
  }
}
