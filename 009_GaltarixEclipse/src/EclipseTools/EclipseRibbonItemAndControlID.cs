using System;

namespace Galtarix.Eclipse.EclipseTools
{
    /// <summary>
    /// Each tab has one identifier. tabNone is set to 0 and the other members count up from it in
    /// the order they are declared, so inserting, removing or reordering a member changes the
    /// numeric value of every member after it. Anything that stores or compares these values as
    /// integers will then point at a different tab.
    /// </summary>
    public enum EclipseRibbonTabID
    {
        /// <summary>
        /// Zero is the default value of the enum, so a field or array slot of this type that has
        /// not been set reads as tabNone rather than as a real tab.
        /// </summary>
        tabNone = 0,
        tabHome,
        tabScanSettings,
        tabRescan,
        tabDocument,
        tabVrsCorrections,
        tabJobSetup,
        tabBarCodes,
        tabIndexSetup,
        tabHelp
    }

    /// <summary>
    /// This is the ID for both RibbonGroup and SubGroup
    /// </summary>
    public enum EclipseRibbonTabGroupID
    {
        /// <summary>
        /// groupNone holds 0 and is therefore the default for an unset value. The groups that
        /// follow are numbered from 1 in declaration order, and the comment headers only make the
        /// source easier to read; they have no effect on the values.
        /// </summary>
        groupNone = 0,

        //Tab Home
        groupHome_Batch,
        groupHome_Scan,
        groupHome_Document,
        groupHome_Index,
        groupHome_ZonalOCR,
        groupHome_Release,

        //Tab Scan Settings
        groupScanSettings_Settings,
        groupScanSettings_Scan,
        groupScanSettings_Detail,
        groupScanSettings_Feeder,
        groupScanSettings_Sides,
        groupScanSettings_PaperSize,
        groupScanSettings_Orientation,
        groupScanSettings_AutoResolve,
        groupScanSettings_Reset,
        groupScanSettings_Scanner,

        //Tab Scan Settings(VRS)
        groupVrsScanSettings_AutoCorrections, //Auto Corrections
        groupVrsScanSettings_Clarity, //Clarity
        groupVrsScanSettings_BWFilters, //BW Filters
        groupVrsScanSettings_Reset,

        //Tab Scan Settings (VRS Color)
        groupVrsScanColorSettings_ColorDetection, //Color Detection
        groupVrsScanColorSettings_Background, //Background
        groupVrsScanColorSettings_Reset, //Reset

        //Tab Rescan
        groupRescan_Rescan,
        groupRescan_RescanSettings,

        //Tab Document
        groupDocument_Current,
        groupDocument_Corrections,

        //Tab Corrections(VRS Corrections)
        groupVrsCorrections_Corrections, //Corrections
        groupVrsCorrections_AutomaticCorrections, //Automatic Corrections
        groupVrsCorrections_ManualCorrections, //Manual Corrections
        groupVrsCorrections_Clarity, //Clarity
        groupVrsCorrections_BWFilters, //BW Filters

        groupVrsCorrections_Reset,

        //Tab Color Corrections
        groupVrsColorCorrections_Background, //Background
        groupVrsColorCorrections_Reset, //Reset

        //Tab Job Setup
        groupJobSetup_Destination,
        groupJobSetup_Profile,
        groupJobSetup_Raw,
        groupJobSetup_Separation,
        groupJobSetup_Release,
        groupBarCodes_Separation,
        groupBarCodes_BarCodes,
        groupBarCodes_DefineBarCodes,
        groupBarCodes_LinkIndexSetup,

        //Tab Index Setup
        groupIndexSetup_IndexFields,
        groupIndexSetup_DefineIndexFields,
        groupJobSetup_OCR,
        groupIndexSetup_ValidationScript,

        //Tab Help
        groupHelp_Support,
        groupHelp_License,
        groupHelp_Themes
    }

    /// <summary>
    /// The Id for BarButtonItem and BarEditItem
    /// </summary>
    public enum EclipseRibbonItemID
    {
        /// <summary>
        /// Begin and End mark the two ends of the whole enum. Between them, the pairs
        /// barButtonItemBegin/barButtonItemEnd, barEditItemBegin/barEditItemEnd,
        /// barStaticItemBegin/barStaticItemEnd and barSubItemBegin/barSubItemEnd enclose blocks of
        /// members. Because every value follows from declaration order, a comparison such as id
        /// &gt; barEditItemBegin &amp;&amp; id &lt; barEditItemEnd matches exactly the members
        /// declared between those two markers. A new member therefore belongs to the block whose
        /// markers surround it, regardless of its name prefix.
        /// </summary>
        Begin,
        /// <summary>
        /// Unlike the other enums in this file, the value 0 here is Begin, not None. An ID that has
        /// not been set reads as Begin, and None is 1.
        /// </summary>
        None,

        /// <summary>
        /// These members, and the Deskew pairs after them, are declared before barButtonItemBegin.
        /// They fall outside every Begin/End range, so a check on the button block does not match
        /// them.
        /// </summary>
        barStaticItemDummyRelease,
        barStaticItem1,

        //SubpageTab VRS Scan Corrections,
        barButtonItemVRSScanDeskewEdges,
        barButtonItemVRSScanDeskewContent,

        //SubpageTab VRS Corrections Corrections
        barButtonItemVRSCorrectionsDeskewEdges,
        barButtonItemVRSCorrectionsDeskewContent,

        /// <summary>
        /// Marker that opens the button block. The block runs up to barButtonItemEnd and contains
        /// some members named barCheckItem, barSubItem, barStaticItem and barEditItem, which a
        /// range check treats as part of this block.
        /// </summary>
        barButtonItemBegin,

        barButtonItemPDFOptionsSetup,
        barButtonItemAbout,
        barButtonItemApplicationMenuDelete,
        barButtonItemApplicationMenuExit,
        barButtonItemApplicationButton,
        barButtonItemBarCode39,
        barButtonItemBarCode93,
        barButtonItemBarCodeAztec,
        barButtonItemBarCodeCodabar,
        barButtonItemBarCodeCode128,
        barButtonItemBarCodeDataMatrix,
        barButtonItemBarCodeEAN,
        barButtonItemBarCodeInterleaved25,
        barButtonItemBarCodeMaxiCode,
        barButtonItemBarCodePDF417,
        barButtonItemBarCodePostNet,
        barButtonItemBarCodeQR,
        barButtonItemBarCodeUPCA,
        barButtonItemBarCodeUPCE,
        barButtonItemBarCode39DS,
        barButtonItemBarCode93DS,
        barButtonItemBarCodeAztecDS,
        barButtonItemBarCodeCodabarDS,
        barButtonItemBarCodeCode128DS,
        barButtonItemBarCodeDataMatrixDS,
        barButtonItemBarCodeEANDS,
        barButtonItemBarCodeInterleaved25DS,
        barButtonItemBarCodeMaxiCodeDS,
        barButtonItemBarCodePDF417DS,
        barButtonItemBarCodePostNetDS,
        barButtonItemBarCodeQRDS,
        barButtonItemBarCodeUPCADS,
        barButtonItemBarCodeUPCEDS,
        barButtonItemBlankSensitivityOnlyCheckBackSides,
        barButtonItemCloseJob,
        barButtonItemCopy,
        barButtonItemCut,
        barButtonItemDeleteBatch,
        barButtonItemDeleteJob,
        barButtonItemDeleteJobTemplate,
        barButtonItemDeleteScanProfile,
        barButtonItemPublishScanProfile,
        barButtonItemDocumentEditingDeleteDocument,
        barButtonItemDocumentEditingDeleteEndOfDocument,
        barButtonItemDocumentEditingMergeWithPreviousDocument,
        barButtonItemDocumentEditingMergeWithNextDocument,
        barButtonItemDocumentEditingMergeDocuments,
        barButtonItemDocumentEditingSplitDocument,
        barButtonItemDocumentSeparationBarCode,
        barButtonItemDocumentSeparationBarCodes,
        barButtonItemDocumentSeparationPatchCodes,
        barStaticItemBarCodeSeparationOnWarningLine1,
        barStaticItemBarCodeSeparationOnWarningLine2,
        barButtonItemDocumentSeparationBlankSheet,
        barSubItemDocumentSeparationBlankSheetSettings,
        barButtonItemDocumentSeparationEveryNSheets,
        barButtonItemDocumentSeparationPatchII,
        barButtonItemDocumentSeparationPatchIII,
        barButtonItemDocumentSeparationPatchT,
        barButtonItemDocumentSeparationSetup,
        barButtonItemDropDownDefaultSetup,
        barButtonItemDropDownMaskSetup,
        barStaticItemBarCodesTutorial,
        barStaticItemBarCodesTutorial1,
        barStaticItemBarCodesTutorial2,
        barStaticItemBarCodesTutorial3,
        barButtonItemExportJob,
        barButtonItemExportScannerProfiles,
        barButtonItemHelp,
        barButtonItemHelpContents,
        barButtonItemHelpIndex,
        barButtonItemHelpSearch,
        barButtonItemRegisterNow,
        barButtonItemImportJob,
        barButtonItemImportScannerProfiles,
        barButtonItemActivate,
        barButtonItemDeactivate,
        barButtonItemRegister,
        barButtonItemRescanSettingsImprinterOnOff,
        barButtonItemImprinting,
        barButtonItemImprintingAnnotation,
        barButtonItemImprintingAnnotationHorizontalDown,
        barButtonItemImprintingAnnotationHorizontalLeft,
        barButtonItemImprintingAnnotationHorizontalRight,
        barButtonItemImprintingAnnotationHorizontalUp,
        barButtonItemImprintingAnnotationSansSerif,
        barButtonItemImprintingAnnotationSerif,
        barButtonItemImprintingAnnotationTransparent,
        barButtonItemImprintingAnnotationVerticalDown,
        barButtonItemImprintingAnnotationVerticalLeft,
        barButtonItemImprintingAnnotationVerticalRight,
        barButtonItemImprintingAnnotationVerticalUp,
        barButtonItemImprintingAnnotationWhite,
        barButtonItemImprintingBatchName,
        barButtonItemImprintingBold,
        barButtonItemImprintingCounter,
        barButtonItemImprintingCounterWithLeadingSpaces,
        barButtonItemImprintingCounterWithLeadingZeroes,
        barButtonItemImprintingDDMMMYYYY,
        barButtonItemImprintingDown,
        barButtonItemImprintingHelp,
        barButtonItemImprintingHHMM,
        barButtonItemImprintingHHMMSS,
        barButtonItemImprintingIncrementCounterAcrossBatches,
        barButtonItemImprintingJobName,
        barButtonItemImprintingLeft,
        barButtonItemImprintingMMDDYY,
        barButtonItemImprintingRight,
        barButtonItemImprintingUp,
        barButtonItemImprintingUserName,
        barButtonItemImprintingUserText,
        barButtonItemImprintingYYMMDD,
        barButtonItemImprintingYYYYMMDD,
        barButtonItemIndexKeyfromImage,
        barButtonItemIndexSetupBarcodeOrientation000,
        barButtonItemIndexSetupBarcodeOrientation180,
        barButtonItemIndexSetupBarcodeOrientation270,
        barButtonItemIndexSetupBarcodeOrientation90,
        barButtonItemIndexSetupBarCodeQualityGood,
        barButtonItemIndexSetupBarCodeQualityNormal,
        barButtonItemIndexSetupBarCodeQualityPoor,
        barButtonItemIndexSetupTypeSetup,
        barButtonItemJobSettingsBrowBatchPath,
        barButtonItemJobSettingsIndexFieldX,
        barButtonItemMasterImageColorModeColor,
        barButtonItemMasterImageColorModeGrayscale,
        barButtonItemMasterImageColorModeOff,
        barButtonItemMasterImageSaveMode,
        barButtonItemNewBatch,
        barButtonItemSuspend,
        barButtonItemClose,
        barButtonItemNext,
        barButtonItemNewDocument,
        barButtonItemNewDocumentSmallButton,
        barButtonItemNewJob,
        barButtonItemNewScanProfile,
        barToolsButtonItemNewScanProfile,
        barButtonItemOpenJob,
        barButtonItemPublishJob,
        barButtonItemPublishJobAsTemplate,
        barButtonItemPublishScanProfiles,
        barButtonItemPageEditingCrop,
        barButtonItemPageEditingCropSubmit,
        barButtonItemPageEditingCropCancel,
        barButtonItemPageEditingDelete,
        barButtonItemPageEditingRotate180,
        barButtonItemPageEditingRotateLeft,
        barButtonItemPageEditingRotateRight,
        barButtonItemPageEditingSelectRectangle,
        barButtonItemPaste,
        barButtonItemPrint,
        barButtonItemProperties,
        barButtonItemRedo,
        barButtonItemReleaseBatch,
        barButtonItemAutoExport,
        barButtonItemReleaseScriptSetup,
        barButtonItemReleaseScriptReadMe,
        barButtonItemRenameJob,
        barButtonItemRenameScanProfile,
        barButtonItemRescanMultifeed,
        barButtonItemRescan,
        barButtonItemRescanInsert,
        barButtonItemRescanSettingsBothSides,
        barButtonItemRescanSettingsFastFeeding,
        barButtonItemRescanSettingsMultifeedDetect,
        barButtonItemRescanSettingsOneSide,
        barButtonItemRescanSettingsSlowFeeding,
        barButtonItemSaveJobAs,
        barButtonItemSaveJobAsTemplate,
        barButtonItemSaveScanProfile,
        barToolsButtonItemSaveScanProfile,
        barButtonItemSaveScanProfileAs,
        barToolsButtonItemSaveScanProfileAs,
        barButtonItemScanAll,
        barButtonItemScannerDriverSetup,
        barButtonItemScanOne,
        barButtonItemScanSettingsADF,
        barButtonItemScanSettingsAutoDeleteBlankPages,
        barButtonItemScanSettingsAutoRotate,
        barButtonItemVRSScanMergeSides,
        barButtonItemScanSettingsBlankSensitivityBlank,
        barButtonItemScanSettingsBlankSensitivityNoisy,
        barButtonItemScanSettingsBlankSensitivityNormal,
        barButtonItemScanSettingsBlankSensitivityVeryBlank,
        barButtonItemScanSettingsBlankSensitivityVeryNoisy,
        barButtonItemScanSettingsBothSides,
        barButtonItemScanSettingsCalibrateScanner,
        barButtonItemScanSettingsCleanImprinter,
        barButtonItemScanSettingsColorModeAutoDetectColorSetup,
        barButtonItemScanSettingsColorModeBW,
        barButtonItemScanSettingsColorModeColor,
        barButtonItemScanSettingsColorModeGrayscale,
        barButtonItemScanSettingsColorModeInvert,
        barButtonItemScanSettingsDetectColorColorSensitivity,
        barButtonItemScanSettingsDetectColorIgnoreColoredBackgrounds,
        barButtonItemScanSettingsFastFeeding,
        barButtonItemScanSettingsFeedModeSheetbySheet,
        barButtonItemScanSettingsFeedModeStartWhenFeedingPaper,
        barButtonItemScanSettingsFeedModeUseScannerButton,
        barButtonItemScanSettingsFeedModeUseSoftwareScanButtons,
        barButtonItemScanSettingsFlatbed,
        barSubItemAutoResolve,
        barCheckItemCorverOpen,
        barCheckItemPaperjam,
        barCheckItemOutofpaper,
        barCheckItemMultifeed,
        barButtonItemColorDropOutOffForBW,
        barCheckItemRedColorDropOutForBW,
        barCheckItemGreenColorDropOutForBW,
        barCheckItemBlueColorDropOutForBW,
        barButtonItemColorDropOutOffForGray,
        barCheckItemRedColorDropOutForGray,
        barCheckItemGreenColorDropOutForGray,
        barCheckItemBlueColorDropOutForGray,
        barEditItemGrayCompressionLevel,
        barButtonItemScanSettingsIgnoreHolePunches,
        barButtonItemScanSettingsLandscape,
        barButtonItemScanSettingsLongPaper,
        barButtonItemScanSettingsContinuousPaper,
        barButtonItemScanSettingsMultifeedActionBeep,
        barButtonItemScanSettingsMultifeedActionStop,
        barButtonItemScanSettingsMultifeedDetect,
        barButtonItemScanSettingsOneSide,
        barButtonItemScanSettingsPortrait,
        barButtonItemScanSettingsFrontSideRotate000,
        barButtonItemScanSettingsFrontSideRotate090,
        barButtonItemScanSettingsFrontSideRotate180,
        barButtonItemScanSettingsFrontSideRotate270,
        barButtonItemScanSettingsBackSideRotate000,
        barButtonItemScanSettingsBackSideRotate090,
        barButtonItemScanSettingsBackSideRotate180,
        barButtonItemScanSettingsBackSideRotate270,
        barButtonItemScanSettingsResetCleanRollerCounter,
        barButtonItemScanSettingsResetReplaceRollerCounter,
        barButtonItemScanSettingsRestoreFactoryCalibration,
        barButtonItemScanSettingsSaveScannerInfo,
        barButtonItemScanSettingsSelectScanner,
        barButtonItemScanSettingsSleepModeOff,
        barButtonItemScanSettingsSleepModeOn,
        barButtonItemScanSettingsSlowFeeding,
        barButtonItemStopScan,
        barButtonItemUndo,
        barButtonItemViewerModeCompactThumbnail,
        barButtonItemViewerModeSingleImage,
        barButtonItemViewerModeThumbnail,
        barButtonItemViewerModeVRS,
        barButtonItemViewModeMagnifier,
        barButtonItemViewModePan,
        barButtonItemViewModeZoomOnRectangle,
        barButtonItemViewToolMagnifier,
        barButtonItemViewToolSelect,
        barButtonItemVRSAutoRotate,
        barButtonItemVRSColorCorrectionsBackgroundtoWhite,
        barButtonItemVRSColorCorrectionsSmoothing,
        barButtonItemVRSColorCorrectionsSwitchToBW,
        barButtonItemVRSColorCorrectionsSwitchToColor,
        barButtonItemVRSColorCorrectionsSwitchToGray,
        barButtonItemVRSColorScanBackgroundtoWhite,
        barButtonItemVRSColorScanDetectColor,
        barButtonItemVRSColorScanDetectSmallColorObjects,
        barButtonItemVRSColorScanSmoothing,
        barButtonItemVRSColorScanSnaptoWhite,
        barButtonItemVRSCorrectionsAutoCrop,
        barButtonItemVRSCorrectionsDeskew,
        barButtonItemVRSCorrectionsEdgeCleanup,
        barButtonItemVRSCorrectionsEdgeFill,
        barButtonItemVRSCorrectionsHolePunchRemoval,
        barButtonItemVRSCorrectionsReset,
        barButtonItemVRSScanAutoCrop,
        barButtonItemVRSScanDeskew,
        barButtonItemVRSScanEdgeCleanup,
        barButtonItemVRSScanEdgeFill,
        barButtonItemVRSScanHolePunchRemoval,
        barButtonItemVRSScanReset,
        barButtonItemVRSCorrectionsHalftone,
        barButtonItemVRSScanHalftone,
        barButtonItemZoomModeFullSize,
        barButtonItemZoomModeHorizontalFit,
        barButtonItemZoomModePageFit,
        barButtonItemZoomModeVerticalFit,
        barButtonItemIndexSetupDeleteIndexField,
        barButtonItemIndexSetupNewIndexField,
        barButtonItemScanSettings,
        barButtonItemVRSScanSettings,
        barButtonItemVRSScanColorSettings,
        barButtonItemVRSCorrectionsSettings,
        barButtonItemVRSCorrectionsColorSettings,
        barButtonItemKFIPreviousDocument,
        barButtonItemKFINextDocument,
        barButtonItemKFILastDocument,
        barButtonItemKFIFirstDocument,
        barButtonItemKFINextIncompleteIndexField,

        barButtonItemRescanSettingsADF,
        barButtonItemRescanSettingsFlatbed,

        barCheckItemVRSScanAnalyzeColor,
        barCheckItemVRSScanIgnorePictures,
        barCheckItemVRSCorrectionsAnalyzeColor,
        barCheckItemVRSCorrectionsIgnorePictures,

        barButtonItemVRSScanAdvancedClaritySetup,
        barButtonItemVRSCorrectionsAdvancedClaritySetup,

        barButtonItemKeepZones,
        barButtonItemViewModeDrawZone,
        barButtonItemKFIRemoveZone,
        barButtonItemChoiceDefaultItems,
        barButtonItemLassoMode,
        barButtonItemTemplateMode,
        barButtonItemZonalOCRSetup,
        barButtonItemHomeZonalOCRSetup,
        /// <summary>
        /// Marker that closes the button block. The validation script buttons declared after it,
        /// which lie between barButtonItemEnd and barEditItemBegin, fall inside no block range.
        /// </summary>
        barButtonItemEnd,

        barButtonItemNewValidationScript,
        barButtonItemEditValidationScript,
        barButtonItemDeleteValidationScript,

        /// <summary>
        /// Marker that opens the edit item block. The block includes barCheckItem, barCheckEdit and
        /// barStaticItemDefaultProfile members that are declared before barEditItemEnd.
        /// </summary>
        barEditItemBegin,

        barEditItemPDFOptions,
        barEditItemMultifeedSensitivity,
        barCheckItemDocumentSeparationDeletePatchCodeSeparator,
        barCheckItemIndexSetupMiniViewer,
        barCheckItemScanSettingsEnableBleedThroughDetection,

        barEditItemCheckEditVRSColorScanIgnoreBackgrColor,
        barEditItemCheckEditVRSCorrectionsAdvancedBrightness,
        barEditItemCheckEditVRSCorrectionsAdvancedContrast,
        barEditItemCheckEditVRSScanAdvancedBrightness,
        barEditItemCheckEditVRSScanAdvancedContrast,
        barEditItemCheckIndexSetupBarCodeAsPatch,
        barEditItemCheckIndexSetupRotateBasedonBarCode,
        barEditItemCheckIndexSetupShowInDocTitle,
        barEditItemScanningBatch,
        barEditItemScanningDocument,
        barEditItemCurrentDocument,
        barEditItemCurrentImageIndex,
        barEditItemCurrentJob,
        barEditItemCurrentScanProfile,
        barEditItemDocumentSeparationSheetCount,
        barEditItemImprintingAnnotationFontResolution,
        barEditItemImprintingAnnotationFontSize,
        barEditItemImprintingAnnotationLeftOffset,
        barEditItemImprintingAnnotationTopOffset,
        barEditItemImprintingOffset,
        barEditItemImprintingStartNumber,
        barEditItemImprintingStepNumber,
        barEditItemImprintingString,
        barEditItemIndexSetupBarCodeChecksum,
        barEditItemIndexSetupEntryDefault,
        barEditItemIndexSetupEntryInputMask,
        barEditItemIndexSetupEntryLabel,
        barEditItemIndexSetupEntryType,
        barEditItemIndexSetupEntryReadOnly,
        barEditItemIndexSetupBarCodeValueX,
        barEditItemIndexSetupBarCodeTypeX,
        barEditItemJobSettingsBatchPath,
        barEditItemNextBatchName,
        barEditItemReleaseScript,
        barEditItemScanSettingsCleanRollerCounter,
        barEditItemScanSettingsDPI,
        barEditItemScanSettingsFeedModeFeedModeTimeOut,
        barEditItemScanSettingsPaperSize,
        barEditItemScanSettingsReplaceRollerCounter,
        barEditItemScanSettingsSleepModeTimeOut,
        barEditItemSliderScanSettingsBlPageContentSensitivity,
        barEditItemSpinEditVRSAngle,
        barEditItemSpinEditVRSColorCorrectionsSmoothingLevel,
        barEditItemSpinEditVRSColorScanColorSensitivity,
        barEditItemSpinEditVRSColorScanSmallColorSensitivity,
        barEditItemSpinEditVRSColorScanSmoothingLevel,
        barEditItemSpinEditVRSCorrectionsBrightness,
        barEditItemSpinEditVRSCorrectionsContrast,
        barEditItemSpinEditVRSCorrectionsGamma,
        barEditItemSpinEditVRSScanBrightness,
        barEditItemSpinEditVRSScanContrast,
        barEditItemSpinEditVRSScanGamma,
        barEditItemSpinEditVRSScanHalftoneDensity,
        barEditItemSpinEditVRSCorrectionsHalftoneDensity,
        barEditItemSpinIndexSetupMinCharBarcode,
        barEditItemSpinIndexSetupMinLength,
        barEditItemSpinPageSeparationCounter,
        barEditItemSpinScanSettingsBlPageContentSensitivity,
        barEditItemSpinScanSettingsFeedModeTimeOut,
        barEditItemStatusBarOperationProgress,
        barEditItemTrackBarImageZoomScale,
        barEditItemTrackBarVRSColorCorrectionsSmoothingLevel,
        barEditItemTrackBarVRSColorScanColorSensitivity,
        barEditItemTrackBarVRSColorScanSmallColorSensitivity,
        barEditItemTrackBarVRSColorScanSmoothingLevel,
        barEditItemTrackBarVRSCorrectionsAdvancedContrast,
        barEditItemTrackBarVRSCorrectionsBrightness,
        barEditItemTrackBarVRSCorrectionsContrast,
        barEditItemTrackBarVRSCorrectionsGamma,
        barEditItemTrackBarVRSCorrectionsDeSpeckle,
        barEditItemTrackBarVRSCorrectionsThickness,
        barEditItemTrackBarVRSRotateFullDegrees,
        barEditItemTrackBarVRSRotateTenthsofDegrees,
        barEditItemTrackBarVRSScanAdvancedContrast,
        barEditItemTrackBarVRSScanBrightness,
        barEditItemTrackBarVRSScanContrast,
        barEditItemTrackBarVRSScanDeSpeckle,
        barEditItemTrackBarVRSScanGamma,
        barEditItemTrackBarVRSScanThickness,
        barEditItemTrackBarVRSScanHalftoneDensity,
        barEditItemTrackBarVRSCorrectionsHalftoneDensity,

        /// <summary>
        /// These sub item and list item members are declared inside the edit item range, so a range
        /// check counts them as edit items.
        /// </summary>
        barSubItemIndexSetupBarCodeType,
        barListItemIndexSetupMaskSetup,
        barListItemMRUJobs,

        barEditItemImprintingCounterStepNumber,
        barEditItemImprintingCounterLength,
        barEditItemIndexSetupBarCodeFormat,
        barEditItemIndexSetupIndexLocatedOnPage,
        barEditItemIndexFieldFormat,
        barCheckEditIndexFieldRequired,
        barEditItemDeleteFirstPage,
        barEditItemDeleteBatchAfterExport,
        barEditItemCreateNewBatchAfterExport,
        barEditItemBackgroundExport,
        barEditItemDefaultProfile,
        barStaticItemDefaultProfile,
        barEditItemDocSeparationBarcodeWhenValueChanges,
        /// <summary>
        /// Marker that closes the edit item block.
        /// </summary>
        barEditItemEnd,

        /// <summary>
        /// These two multifeed sensitivity members are declared after barEditItemEnd and before
        /// barStaticItemBegin, so they fall outside both the edit item range and the static item
        /// range.
        /// </summary>
        barStaticItemMultifeedSensitivity,
        barStaticItemMultifeedSensitivityLabel,
        /// <summary>
        /// Marker that opens the static item block. Only the members declared up to
        /// barStaticItemEnd fall inside it; the barStaticItem members declared earlier do not.
        /// </summary>
        barStaticItemBegin,

        barStaticItemDocumentCount,
        barStaticItemScannerName,
        barStaticItemImageZoomScale,
        barStaticItemScanSettingsNoiseLevelLabel,
        barStaticItemScanSettingsScannerModel,
        barStaticItemScanSettingsDummyOrientation,
        barStaticItemScanSettingsDPI,
        barStaticItemStatusBarAutoStatusText,
        barStaticItemStatusBarOperation,
        barStaticItemTotalImageCount,
        barStaticItemTrappedImageCount,
        barStaticItemVRSColorScanSmoothingHigh,
        barStaticItemVRSColorCorrectionsSmoothingHigh,
        barStaticItemVRSColorScanLotsClr,
        barStaticItemVRSColorScanSmallColor,
        barStaticItemVRSScanAdvancedClarity,
        barStaticItemVRSCorrectionsAdvancedClarity,
        barStaticItemVRSScanDeSpeckle,
        barStaticItemVRSCorrectionsDeSpeckle,
        barStaticItemVRSScanThick,
        barStaticItemVRSCorrectionsThick,
        barStaticItemDummyIndexFields,
        barStaticItemDummyIndexField,
        /// <summary>
        /// Marker that closes the static item block.
        /// </summary>
        barStaticItemEnd,

        /// <summary>
        /// Marker that opens the sub item block.
        /// </summary>
        barSubItemBegin,

        barSubItemApplicationMenuDelete,
        barSubItemApplicationMenuExport,
        barSubItemApplicationMenuImport,
        barSubItemApplicationMenuNew,
        barSubItemApplicationMenuOpen,
        barSubItemApplicationMenuSave,
        barSubItemApplicationMenuPublish,
        barSubItemDocumentSeparationBlankSensitivity,
        barSubItemDocumentSeparationPatchCode,
        barSubItemImprintingAnnotationBackground,
        barSubItemImprintingAnnotationFontType,
        barSubItemImprintingAnnotationTextOrientation,
        barSubItemImprintingStringSetup,
        barSubItemImprintingTextOrientation,
        /// <summary>
        /// barEditItemIndexSetupFields is declared inside the sub item range, so a range check
        /// counts it as a sub item.
        /// </summary>
        barEditItemIndexSetupFields,
        barSubItemMasterImageColorMode,
        barSubItemMRUJobs,
        barSubItemScannerInformation,
        barSubItemScanSettingsBlankPageDeleteSetup,
        barSubItemScanSettingsFeederSetup,
        barSubItemScanSettingsFeederSpeed,
        barSubItemScanSettingsFeedMode,
        barSubItemScanSettingsMaintenance,
        barSubItemScanSettingsMultifeedAction,
        barSubItemScanSettingsSleepMode,
        barSubItemScanSettingsTextOrientation,

        barSubItemScanSettingsFrontSideRotation,
        barSubItemScanSettingsBackSideRotation,

        barSubItemImprintingCounterSetup,
        barSubItemIndexSetupDefaultOdbc,
        barSubItemIndexSetupDefaultSetup,
        /// <summary>
        /// barButtonItemIndexSetupStickyValue is declared inside the sub item range, so a range
        /// check counts it as a sub item.
        /// </summary>
        barButtonItemIndexSetupStickyValue,
        barSubItemIndexSetupDefaultImprintedValues,
        barSubItemIndexSetupDefaultDocumentNumbers,
        barSubItemIndexSetupDefaultPageCounts,
        barSubItemIndexSetupDefaultDates,
        barSubItemIndexSetupDefaultTimes,
        barSubItemIndexSetupDefaultBarCodes,
        barSubItemIndexSetupDefaultBarCodeTypes,
        barSubItemDocumentSeperationBarcodeType,
        barSubItemIndexSetupBarCodeFormat,
        barSubItemIndexSetupBarCodeFormatDates,
        barSubItemIndexSetupBarCodeFormatTime,
        barSubItemIndexFieldFormatSetup,
        barSubItemIndexSetupValidationDates,
        barSubItemIndexSetupValidationTime,

        /// <summary>
        /// Marker that closes the sub item block.
        /// </summary>
        barSubItemEnd,

        /// <summary>
        /// rgbiSkins is declared after barSubItemEnd, so it lies in none of the ranges. The only
        /// marker after it is End.
        /// </summary>
        rgbiSkins,
        /// <summary>
        /// End must stay the last member. It is then greater than every real ID and can serve as an
        /// upper bound or count, and a member added after it would fall outside any loop or check
        /// that stops at End.
        /// </summary>
        End
    }
}
