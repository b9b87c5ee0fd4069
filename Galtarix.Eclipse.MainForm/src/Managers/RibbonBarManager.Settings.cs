/*
 * Binds ribbon items to scan settings, page corrections and the scanner's own settings through
 * static tables that each map an item ID to a setting. A click goes through GetSettingCommand: a
 * button's action works out the new value with NextValue at run time, and an edit item's action
 * sends its EditValue to EditValueChanged. EditValueChanged converts the value to the setting's
 * current type, or, for job and index-field items, passes it to the jobs manager through a switch.
 * The UpdateUI methods go the other way: they read the settings and the job into check states,
 * combo lists, edit values and enabled states. Combo boxes and the fields list are refilled only
 * when their items differ, so repeated updates leave them unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraBars;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Controllers;
using ScannerSetting = Galtarix.Eclipse.Toolkit.ScannerSetting;

namespace Galtarix.Eclipse.MainForm
{
    /// <summary>
    /// The ribbon items that set the scan settings, the page corrections and the scanner's own
    /// settings (rescan, imprinter), the job's settings and the index fields' settings.
    /// </summary>
    public partial class RibbonBarManager
    {
        /// <summary>
        /// Buttons that set a scan setting to a value; null toggles an on/off setting, a barcode
        /// type toggles the type in the setting's types.
        /// </summary>
        private static readonly Dictionary<EclipseRibbonItemID, KeyValuePair<ScanSettingsID, object>> sm_scanSettingsButtons = new Dictionary<EclipseRibbonItemID, KeyValuePair<ScanSettingsID, object>>
        {
            { EclipseRibbonItemID.ScanSettingsColorModeBW, Pair(ScanSettingsID.EOutputColorMode, ColorMode.BW) },
            { EclipseRibbonItemID.ScanSettingsColorModeGrayscale, Pair(ScanSettingsID.EOutputColorMode, ColorMode.Grayscale) },
            { EclipseRibbonItemID.ScanSettingsColorModeColor, Pair(ScanSettingsID.EOutputColorMode, ColorMode.Color) },
            { EclipseRibbonItemID.ScanSettingsColorDropOutOff_ForBW, Pair(ScanSettingsID.BWColorDropout, ScannerSetting.ColorDropout.None) },
            { EclipseRibbonItemID.ScanSettingsRedColorDropOut_ForBW, Pair(ScanSettingsID.BWColorDropout, ScannerSetting.ColorDropout.Red) },
            { EclipseRibbonItemID.ScanSettingsGreenColorDropOut_ForBW, Pair(ScanSettingsID.BWColorDropout, ScannerSetting.ColorDropout.Green) },
            { EclipseRibbonItemID.ScanSettingsBlueColorDropOut_ForBW, Pair(ScanSettingsID.BWColorDropout, ScannerSetting.ColorDropout.Blue) },
            { EclipseRibbonItemID.ScanSettingsColorDropOutOff_ForGray, Pair(ScanSettingsID.GrayColorDropout, ScannerSetting.ColorDropout.None) },
            { EclipseRibbonItemID.ScanSettingsRedColorDropOut_ForGray, Pair(ScanSettingsID.GrayColorDropout, ScannerSetting.ColorDropout.Red) },
            { EclipseRibbonItemID.ScanSettingsGreenColorDropOut_ForGray, Pair(ScanSettingsID.GrayColorDropout, ScannerSetting.ColorDropout.Green) },
            { EclipseRibbonItemID.ScanSettingsBlueColorDropOut_ForGray, Pair(ScanSettingsID.GrayColorDropout, ScannerSetting.ColorDropout.Blue) },
            { EclipseRibbonItemID.ScanSettingsFlatbed, Pair(ScanSettingsID.Feeder, ScannerSetting.Feeder.Flatbed) },
            { EclipseRibbonItemID.ScanSettingsADF, Pair(ScanSettingsID.Feeder, ScannerSetting.Feeder.ADF) },
            { EclipseRibbonItemID.RescanSettingsFlatbed, Pair(ScanSettingsID.RescanFeeder, ScannerSetting.Feeder.Flatbed) },
            { EclipseRibbonItemID.RescanSettingsADF, Pair(ScanSettingsID.RescanFeeder, ScannerSetting.Feeder.ADF) },
            { EclipseRibbonItemID.ScanSettingsOneSide, Pair(ScanSettingsID.Sides, ScannerSetting.Sides.SingleSided) },
            { EclipseRibbonItemID.ScanSettingsBothSides, Pair(ScanSettingsID.Sides, ScannerSetting.Sides.Duplex) },
            { EclipseRibbonItemID.ScanSettingsPortrait, Pair(ScanSettingsID.PaperOrientation, ScannerSetting.PaperOrientation.Portrait) },
            { EclipseRibbonItemID.ScanSettingsLandscape, Pair(ScanSettingsID.PaperOrientation, ScannerSetting.PaperOrientation.Landscape) },
            { EclipseRibbonItemID.ScanSettingsFastFeeding, Pair(ScanSettingsID.FeederSpeed, ScannerSetting.FeederSpeed.Fast) },
            { EclipseRibbonItemID.ScanSettingsSlowFeeding, Pair(ScanSettingsID.FeederSpeed, ScannerSetting.FeederSpeed.Slow) },
            { EclipseRibbonItemID.ScanSettingsMultifeedActionBeep, Pair(ScanSettingsID.MultiFeedAction, ScannerSetting.ErrorAction.Beep) },
            { EclipseRibbonItemID.ScanSettingsMultifeedActionStop, Pair(ScanSettingsID.MultiFeedAction, ScannerSetting.ErrorAction.ReturnError) },
            { EclipseRibbonItemID.ScanSettingsFrontSideRotate000, Pair(ScanSettingsID.RotateFront, Rotation.Rotate_0) },
            { EclipseRibbonItemID.ScanSettingsFrontSideRotate090, Pair(ScanSettingsID.RotateFront, Rotation.Rotate_90) },
            { EclipseRibbonItemID.ScanSettingsFrontSideRotate180, Pair(ScanSettingsID.RotateFront, Rotation.Rotate_180) },
            { EclipseRibbonItemID.ScanSettingsFrontSideRotate270, Pair(ScanSettingsID.RotateFront, Rotation.Rotate_270) },
            { EclipseRibbonItemID.ScanSettingsBackSideRotate000, Pair(ScanSettingsID.RotateBack, Rotation.Rotate_0) },
            { EclipseRibbonItemID.ScanSettingsBackSideRotate090, Pair(ScanSettingsID.RotateBack, Rotation.Rotate_90) },
            { EclipseRibbonItemID.ScanSettingsBackSideRotate180, Pair(ScanSettingsID.RotateBack, Rotation.Rotate_180) },
            { EclipseRibbonItemID.ScanSettingsBackSideRotate270, Pair(ScanSettingsID.RotateBack, Rotation.Rotate_270) },
            { EclipseRibbonItemID.MasterImageColorModeOff, Pair(ScanSettingsID.SaveMasterImage, ScannerSetting.SaveMasterImage.Never) },
            { EclipseRibbonItemID.MasterImageColorModeGrayscale, Pair(ScanSettingsID.MasterImageColorMode, ColorMode.Grayscale) },
            { EclipseRibbonItemID.MasterImageColorModeColor, Pair(ScanSettingsID.MasterImageColorMode, ColorMode.Color) },
            { EclipseRibbonItemID.ScanSettingsLongPaper, Pair(ScanSettingsID.LongPaper, null) },
            { EclipseRibbonItemID.ScanSettingsMultifeedDetect, Pair(ScanSettingsID.MultiFeedDetect, null) },
            { EclipseRibbonItemID.ScanSettingsAutoRotate, Pair(ScanSettingsID.AutoOrientation, null) },
            { EclipseRibbonItemID.ScanSettingsAutoDeleteBlankPages, Pair(ScanSettingsID.BlankPageDetection, null) },
            { EclipseRibbonItemID.ScanSettingsIgnoreHolePunches, Pair(ScanSettingsID.BlankPageIgnoreHoles, null) },
            { EclipseRibbonItemID.ScanSettingsOutofpaper, Pair(ScanSettingsID.EOutOfPaperAutoResolve, null) },
            { EclipseRibbonItemID.ScanSettingsPaperjam, Pair(ScanSettingsID.EPaperJamAutoResolve, null) },
            { EclipseRibbonItemID.ScanSettingsMultifeed, Pair(ScanSettingsID.EMultiFeedAutoResolve, null) },
            { EclipseRibbonItemID.ScanSettingsCorverOpen, Pair(ScanSettingsID.ECoverOpenAutoResolve, null) },
            { EclipseRibbonItemID.ScanSettingsDetectColor_AnalyzeColor, Pair(ScanSettingsID.AnalyzeColor, null) },
            { EclipseRibbonItemID.ScanSettingsDetectColor_AnalyzeColorChckBox, Pair(ScanSettingsID.AnalyzeColor, null) },
            { EclipseRibbonItemID.ScanSettingsIgnorePictures, Pair(ScanSettingsID.IgnorePictures, null) },
            { EclipseRibbonItemID.ScanSettingsDetecrColor_IgnorePicturesChkBox, Pair(ScanSettingsID.IgnorePictures, null) },
            { EclipseRibbonItemID.ScanSettingsDetectColor_AdvancedClarity, Pair(ScanSettingsID.AdvancedClarity, null) },
            { EclipseRibbonItemID.ScanSettingsDetectColor_AdvancedClarityChkbox, Pair(ScanSettingsID.AdvancedClarity, null) },
            { EclipseRibbonItemID.ScanSettingsDetectColorIgnoreColoredBackgrounds, Pair(ScanSettingsID.ColorDetectIgnoreBGColor, null) },
            { EclipseRibbonItemID.VRSScanDeskew, Pair(ScanSettingsID.AutoDeskew, null) },
            { EclipseRibbonItemID.VRSScanDeskewEdges, Pair(ScanSettingsID.DeskewEdges, null) },
            { EclipseRibbonItemID.VRSScanDeskewContent, Pair(ScanSettingsID.DeskewContent, null) },
            { EclipseRibbonItemID.VRSScanAutoCrop, Pair(ScanSettingsID.AutoCrop, null) },
            { EclipseRibbonItemID.VRSScanEdgeCleanup, Pair(ScanSettingsID.EdgeCleanup, null) },
            { EclipseRibbonItemID.ScanSettingsEdgeFillButton, Pair(ScanSettingsID.EdgeFill, null) },
            { EclipseRibbonItemID.VRSScanHolePunchRemoval, Pair(ScanSettingsID.FillHoles, null) },
            { EclipseRibbonItemID.VRSScanMergeSidesButton, Pair(ScanSettingsID.MergeSides, null) },
            { EclipseRibbonItemID.VRSScanHalftoneButton, Pair(ScanSettingsID.Halftone, null) },
            { EclipseRibbonItemID.VRSColorScanDetectColor, Pair(ScanSettingsID.ColorDetect, null) },
            { EclipseRibbonItemID.VRSColorScanDetectSmallColorObjects, Pair(ScanSettingsID.ColorDetectObject, null) },
            { EclipseRibbonItemID.VRSColorScanSmoothing, Pair(ScanSettingsID.BackgroundSmoothing, null) },
            { EclipseRibbonItemID.VRSColorScanSnaptoWhite, Pair(ScanSettingsID.SnapToWhite, null) },
            { EclipseRibbonItemID.VRSColorScanBackgroundtoWhite, Pair(ScanSettingsID.BackgroundSmoothingColor, SmoothingColor.White) },
            { EclipseRibbonItemID.DocumentSeparationSetup, Pair(ScanSettingsID.DocumentSeparationEnable, null) },
            { EclipseRibbonItemID.DocumentSeparationBlankSheet, Pair(ScanSettingsID.DocumentSeparationMode, DocumentSeparationMode.Blank) },
            { EclipseRibbonItemID.DocumentSeparationEveryNSheets, Pair(ScanSettingsID.DocumentSeparationMode, DocumentSeparationMode.NSheet) },
            { EclipseRibbonItemID.DocumentSeparationPatchCodes, Pair(ScanSettingsID.DocumentSeparationMode, DocumentSeparationMode.PatchCode) },
            { EclipseRibbonItemID.DocumentSeparationBarCode, Pair(ScanSettingsID.DocumentSeparationMode, DocumentSeparationMode.BarCode) },
            { EclipseRibbonItemID.DocumentSeparationPatchII, Pair(ScanSettingsID.PatchCodeType, PatchCodeType.PatchCode2) },
            { EclipseRibbonItemID.DocumentSeparationPatchIII, Pair(ScanSettingsID.PatchCodeType, PatchCodeType.PatchCode3) },
            { EclipseRibbonItemID.DocumentSeparationPatchT, Pair(ScanSettingsID.PatchCodeType, PatchCodeType.PatchCodeT) },
            { EclipseRibbonItemID.BarCheckItemDocumentSeparationDeletePatchCodeSeparator, Pair(ScanSettingsID.DeleteSheetWithPatchCode, null) },
            { EclipseRibbonItemID.DocumentSeparationBarCodes, Pair(ScanSettingsID.BarcodeReading, null) },
            { EclipseRibbonItemID.BarCode39, Pair(ScanSettingsID.BarcodeTypes, BarcodeTypeFlags.Code3of9) },
            { EclipseRibbonItemID.BarCode93, Pair(ScanSettingsID.BarcodeTypes, BarcodeTypeFlags.CODE93) },
            { EclipseRibbonItemID.BarCodeAztec, Pair(ScanSettingsID.BarcodeTypes, BarcodeTypeFlags.Aztec) },
            { EclipseRibbonItemID.BarCodeCodabar, Pair(ScanSettingsID.BarcodeTypes, BarcodeTypeFlags.CODABAR) },
            { EclipseRibbonItemID.BarCodeCode128, Pair(ScanSettingsID.BarcodeTypes, BarcodeTypeFlags.Code128) },
            { EclipseRibbonItemID.BarCodeDataMatrix, Pair(ScanSettingsID.BarcodeTypes, BarcodeTypeFlags.Datamatrix) },
            { EclipseRibbonItemID.BarCodeEAN, Pair(ScanSettingsID.BarcodeTypes, BarcodeTypeFlags.EAN) },
            { EclipseRibbonItemID.BarCodeInterleaved25, Pair(ScanSettingsID.BarcodeTypes, BarcodeTypeFlags.Interleaved2of5) },
            { EclipseRibbonItemID.BarCodeMaxiCode, Pair(ScanSettingsID.BarcodeTypes, BarcodeTypeFlags.Maxicode) },
            { EclipseRibbonItemID.BarCodePDF417, Pair(ScanSettingsID.BarcodeTypes, BarcodeTypeFlags.PDF_417) },
            { EclipseRibbonItemID.BarCodePostNet, Pair(ScanSettingsID.BarcodeTypes, BarcodeTypeFlags.Postnet) },
            { EclipseRibbonItemID.BarCodeQR, Pair(ScanSettingsID.BarcodeTypes, BarcodeTypeFlags.QRCode) },
            { EclipseRibbonItemID.BarCodeUPCA, Pair(ScanSettingsID.BarcodeTypes, BarcodeTypeFlags.UPC_A) },
            { EclipseRibbonItemID.BarCodeUPCE, Pair(ScanSettingsID.BarcodeTypes, BarcodeTypeFlags.UPC_E) },
            { EclipseRibbonItemID.BarCode39DS, Pair(ScanSettingsID.DocumentSeparationBarcodeTypeFlags, BarcodeTypeFlags.Code3of9) },
            { EclipseRibbonItemID.BarCode93DS, Pair(ScanSettingsID.DocumentSeparationBarcodeTypeFlags, BarcodeTypeFlags.CODE93) },
            { EclipseRibbonItemID.BarCodeAztecDS, Pair(ScanSettingsID.DocumentSeparationBarcodeTypeFlags, BarcodeTypeFlags.Aztec) },
            { EclipseRibbonItemID.BarCodeCodabarDS, Pair(ScanSettingsID.DocumentSeparationBarcodeTypeFlags, BarcodeTypeFlags.CODABAR) },
            { EclipseRibbonItemID.BarCodeCode128DS, Pair(ScanSettingsID.DocumentSeparationBarcodeTypeFlags, BarcodeTypeFlags.Code128) },
            { EclipseRibbonItemID.BarCodeDataMatrixDS, Pair(ScanSettingsID.DocumentSeparationBarcodeTypeFlags, BarcodeTypeFlags.Datamatrix) },
            { EclipseRibbonItemID.BarCodeEANDS, Pair(ScanSettingsID.DocumentSeparationBarcodeTypeFlags, BarcodeTypeFlags.EAN) },
            { EclipseRibbonItemID.BarCodeInterleaved25DS, Pair(ScanSettingsID.DocumentSeparationBarcodeTypeFlags, BarcodeTypeFlags.Interleaved2of5) },
            { EclipseRibbonItemID.BarCodeMaxiCodeDS, Pair(ScanSettingsID.DocumentSeparationBarcodeTypeFlags, BarcodeTypeFlags.Maxicode) },
            { EclipseRibbonItemID.BarCodePDF417DS, Pair(ScanSettingsID.DocumentSeparationBarcodeTypeFlags, BarcodeTypeFlags.PDF_417) },
            { EclipseRibbonItemID.BarCodePostNetDS, Pair(ScanSettingsID.DocumentSeparationBarcodeTypeFlags, BarcodeTypeFlags.Postnet) },
            { EclipseRibbonItemID.BarCodeQRDS, Pair(ScanSettingsID.DocumentSeparationBarcodeTypeFlags, BarcodeTypeFlags.QRCode) },
            { EclipseRibbonItemID.BarCodeUPCADS, Pair(ScanSettingsID.DocumentSeparationBarcodeTypeFlags, BarcodeTypeFlags.UPC_A) },
            { EclipseRibbonItemID.BarCodeUPCEDS, Pair(ScanSettingsID.DocumentSeparationBarcodeTypeFlags, BarcodeTypeFlags.UPC_E) },
        };

        /// <summary>
        /// Edit items whose value is a scan setting's value.
        /// </summary>
        private static readonly Dictionary<EclipseRibbonItemID, ScanSettingsID> sm_scanSettingsEdits = new Dictionary<EclipseRibbonItemID, ScanSettingsID>
        {
            { EclipseRibbonItemID.BarEditItemScanSettingsDPI, ScanSettingsID.ActiveDPI },
            { EclipseRibbonItemID.BarEditItemScanSettingsPaperSize, ScanSettingsID.PaperSize },
            { EclipseRibbonItemID.ScanSettingsMultifeedSensitivity, ScanSettingsID.MultiFeedSensitivityRange },
            { EclipseRibbonItemID.BarEditItemSliderScanSettingsBlPageContentSensitivity, ScanSettingsID.BlankPageContentSensitivity },
            { EclipseRibbonItemID.BarEditItemSpinScanSettingsBLPageContentSensitivity, ScanSettingsID.BlankPageContentSensitivity },
            { EclipseRibbonItemID.BarEditItemTrackBarVRSScanBrightness, ScanSettingsID.BrightnessOutput },
            { EclipseRibbonItemID.BarEditItemSpinEditVRSScanBrightness, ScanSettingsID.BrightnessOutput },
            { EclipseRibbonItemID.BarEditItemTrackBarVRSScanContrast, ScanSettingsID.ContrastOutput },
            { EclipseRibbonItemID.BarEditItemSpinEditVRSScanContrast, ScanSettingsID.ContrastOutput },
            { EclipseRibbonItemID.BarEditItemTrackBarVRSScanGamma, ScanSettingsID.GammaRaw },
            { EclipseRibbonItemID.BarEditItemSpinEditVRSScanGamma, ScanSettingsID.GammaRaw },
            { EclipseRibbonItemID.BarEditItemTrackBarVRSScanHalftoneDensity, ScanSettingsID.HalftoneDensity },
            { EclipseRibbonItemID.BarEditItemSpinEditVRSScanHalftoneDensity, ScanSettingsID.HalftoneDensity },
            { EclipseRibbonItemID.BarEditItemTrackBarVRSScanAdvancedContrast, ScanSettingsID.AdvancedClarityQuality },
            { EclipseRibbonItemID.BarEditItemTrackBarVRSScanDeSpeckle, ScanSettingsID.DespeckleSize },
            { EclipseRibbonItemID.BarEditItemTrackBarVRSScanThickness, ScanSettingsID.LineWeight },
            { EclipseRibbonItemID.BarEditItemTrackBarVRSColorScanColorSensitivity, ScanSettingsID.ColorDetectContentSensitivity },
            { EclipseRibbonItemID.BarEditItemSpinEditVRSColorScanColorSensitivity, ScanSettingsID.ColorDetectContentSensitivity },
            { EclipseRibbonItemID.BarEditItemTrackBarVRSColorScanSmallColorSensitivity, ScanSettingsID.ColorDetectObjectSensitivity },
            { EclipseRibbonItemID.BarEditItemSpinEditVRSColorScanSmallColorSensitivity, ScanSettingsID.ColorDetectObjectSensitivity },
            { EclipseRibbonItemID.BarEditItemTrackBarVRSColorScanSmoothingLevel, ScanSettingsID.BackgroundSmoothness },
            { EclipseRibbonItemID.BarEditItemSpinEditVRSColorScanSmoothingLevel, ScanSettingsID.BackgroundSmoothness },
            { EclipseRibbonItemID.VRSColorScanCheckEditIgnoreBackgrColor, ScanSettingsID.ColorDetectIgnoreBGColor },
            { EclipseRibbonItemID.VRSScanCheckEditAdvBrightness, ScanSettingsID.AutoBrightness },
            { EclipseRibbonItemID.VRSScanCheckEditAdvContrast, ScanSettingsID.AdvancedClarity },
            { EclipseRibbonItemID.BarEditItemDocumentSeparationSheetCount, ScanSettingsID.DocumentSeparationSheetCount },
            { EclipseRibbonItemID.BarEditItemSpinPageSeparationCounter, ScanSettingsID.DocumentSeparationSheetCount },
            { EclipseRibbonItemID.BarEditItemDocSeparationBarcodeWhenValueChanges, ScanSettingsID.DocumentSeparationBarcodeWhenValueChanges },
            { EclipseRibbonItemID.BarEditItemIndexSetupBarCodeChecksum, ScanSettingsID.BarcodeCheckSum },
            { EclipseRibbonItemID.IndexSetupSpinEditMinCharBarCode, ScanSettingsID.BarcodeMinLength },
            { EclipseRibbonItemID.BarEditItemIndexSetupBarCodeFormat, ScanSettingsID.BarcodeFormat },
        };

        /// <summary>
        /// Buttons that change the current page's corrections (null toggles).
        /// </summary>
        private static readonly Dictionary<EclipseRibbonItemID, KeyValuePair<CorrectionsSettingsID, object>> sm_correctionsButtons = new Dictionary<EclipseRibbonItemID, KeyValuePair<CorrectionsSettingsID, object>>
        {
            { EclipseRibbonItemID.VRSCorrectionsDeskew, Pair(CorrectionsSettingsID.AutoDeskew, null) },
            { EclipseRibbonItemID.VRSCorrectionsDeskewEdges, Pair(CorrectionsSettingsID.DeskewEdges, null) },
            { EclipseRibbonItemID.VRSCorrectionsDeskewContent, Pair(CorrectionsSettingsID.DeskewContent, null) },
            { EclipseRibbonItemID.VRSCorrectionsAutoCrop, Pair(CorrectionsSettingsID.AutoCrop, null) },
            { EclipseRibbonItemID.VRSCorrectionsEdgeCleanup, Pair(CorrectionsSettingsID.EdgeCleanup, null) },
            { EclipseRibbonItemID.VRSCorrectionsEdgeFill, Pair(CorrectionsSettingsID.EdgeFill, null) },
            { EclipseRibbonItemID.VRSCorrectionsHolePunchRemoval, Pair(CorrectionsSettingsID.FillHoles, null) },
            { EclipseRibbonItemID.VRSCorrectionsHalftoneButton, Pair(CorrectionsSettingsID.Halftone, null) },
            { EclipseRibbonItemID.VRSColorCorrectionsSmoothing, Pair(CorrectionsSettingsID.BackgroundSmoothing, null) },
            { EclipseRibbonItemID.VRSColorCorrectionsBackgroundtoWhite, Pair(CorrectionsSettingsID.BackgroundSmoothingColor, SmoothingColor.White) },
        };

        /// <summary>
        /// Edit items whose value is one of the current page's corrections.
        /// </summary>
        private static readonly Dictionary<EclipseRibbonItemID, CorrectionsSettingsID> sm_correctionsEdits = new Dictionary<EclipseRibbonItemID, CorrectionsSettingsID>
        {
            { EclipseRibbonItemID.BarEditItemTrackBarVRSCorrectionsBrightness, CorrectionsSettingsID.BrightnessOutput },
            { EclipseRibbonItemID.BarEditItemSpinEditVRSCorrectionsBrightness, CorrectionsSettingsID.BrightnessOutput },
            { EclipseRibbonItemID.BarEditItemTrackBarVRSCorrectionsContrast, CorrectionsSettingsID.ContrastOutput },
            { EclipseRibbonItemID.BarEditItemSpinEditVRSCorrectionsContrast, CorrectionsSettingsID.ContrastOutput },
            { EclipseRibbonItemID.BarEditItemTrackBarVRSCorrectionsGamma, CorrectionsSettingsID.GammaRaw },
            { EclipseRibbonItemID.BarEditItemSpinEditVRSCorrectionsGamma, CorrectionsSettingsID.GammaRaw },
            { EclipseRibbonItemID.BarEditItemTrackBarVRSCorrectionsHalftoneDensity, CorrectionsSettingsID.HalftoneDensity },
            { EclipseRibbonItemID.BarEditItemSpinEditVRSCorrectionsHalftoneDensity, CorrectionsSettingsID.HalftoneDensity },
            { EclipseRibbonItemID.BarEditItemTrackBarVRSCorrectionsAdvancedContrast, CorrectionsSettingsID.AdvancedClarityQuality },
            { EclipseRibbonItemID.BarEditItemTrackBarVRSCorrectionsDeSpeckle, CorrectionsSettingsID.DespeckleSize },
            { EclipseRibbonItemID.BarEditItemTrackBarVRSCorrectionsThickness, CorrectionsSettingsID.LineWeight },
            { EclipseRibbonItemID.BarEditItemTrackBarVRSColorCorrectionsSmoothingLevel, CorrectionsSettingsID.BackgroundSmoothness },
            { EclipseRibbonItemID.BarEditItemSpinEditVRSColorCorrectionsSmoothingLevel, CorrectionsSettingsID.BackgroundSmoothness },
            { EclipseRibbonItemID.VRSCorrectionsCheckEditAdvBrightness, CorrectionsSettingsID.AutoBrightness },
            { EclipseRibbonItemID.VRSCorrectionsCheckEditAdvContrast, CorrectionsSettingsID.AdvancedClarity },
            { EclipseRibbonItemID.BarEditItemSpinEditVRSAngle, CorrectionsSettingsID.RelativeRotateAngle },
            { EclipseRibbonItemID.BarEditItemTrackBarVRSRotateFullDegrees, CorrectionsSettingsID.RelativeRotateAngle },
            { EclipseRibbonItemID.BarEditItemTrackBarVRSRotateTenthsofDegrees, CorrectionsSettingsID.RelativeRotateAngle },
        };

        /// <summary>
        /// Buttons and edit items of the scanner's own settings: the rescan's scanner settings and
        /// the imprinter (a button's null value toggles).
        /// </summary>
        private static readonly Dictionary<EclipseRibbonItemID, KeyValuePair<Func<EScanSettingsManager, Setting>, object>> sm_scannerButtons = new Dictionary<EclipseRibbonItemID, KeyValuePair<Func<EScanSettingsManager, Setting>, object>>
        {
            { EclipseRibbonItemID.RescanSettingsOneSide, Scanner(m => m.RescanScannerSettingsManager.Sides, ScannerSetting.Sides.SingleSided) },
            { EclipseRibbonItemID.RescanSettingsBothSides, Scanner(m => m.RescanScannerSettingsManager.Sides, ScannerSetting.Sides.Duplex) },
            { EclipseRibbonItemID.RescanSettingsFastFeeding, Scanner(m => m.RescanScannerSettingsManager.FeederSpeed, ScannerSetting.FeederSpeed.Fast) },
            { EclipseRibbonItemID.RescanSettingsSlowFeeding, Scanner(m => m.RescanScannerSettingsManager.FeederSpeed, ScannerSetting.FeederSpeed.Slow) },
            { EclipseRibbonItemID.RescanSettingsMultifeedDetect, Scanner(m => m.RescanScannerSettingsManager.MultiFeedDetect, null) },
            { EclipseRibbonItemID.RescanSettingsImprinterOnOff, Scanner(m => m.RescanScannerSettingsManager.Imprinter, null) },
            { EclipseRibbonItemID.Imprinting, Scanner(m => m.ScannerSettingsManager.Imprinter, null) },
            { EclipseRibbonItemID.ImprintingAnnotation, Scanner(m => m.ScannerSettingsManager.Annotate, null) },
            { EclipseRibbonItemID.ImprintingUp, Scanner(m => m.ScannerSettingsManager.ImprinterTextOrientationR, ScannerSetting.TextOrientationIA.Horizontal_Up) },
            { EclipseRibbonItemID.ImprintingRight, Scanner(m => m.ScannerSettingsManager.ImprinterTextOrientationR, ScannerSetting.TextOrientationIA.Horizontal_Right) },
            { EclipseRibbonItemID.ImprintingDown, Scanner(m => m.ScannerSettingsManager.ImprinterTextOrientationR, ScannerSetting.TextOrientationIA.Horizontal_Down) },
            { EclipseRibbonItemID.ImprintingLeft, Scanner(m => m.ScannerSettingsManager.ImprinterTextOrientationR, ScannerSetting.TextOrientationIA.Horizontal_Left) },
            { EclipseRibbonItemID.ImprintingAnnotationHorizontalUp, Scanner(m => m.ScannerSettingsManager.ImprinterTextOrientationR, ScannerSetting.TextOrientationIA.Horizontal_Up) },
            { EclipseRibbonItemID.ImprintingAnnotationHorizontalRight, Scanner(m => m.ScannerSettingsManager.ImprinterTextOrientationR, ScannerSetting.TextOrientationIA.Horizontal_Right) },
            { EclipseRibbonItemID.ImprintingAnnotationHorizontalDown, Scanner(m => m.ScannerSettingsManager.ImprinterTextOrientationR, ScannerSetting.TextOrientationIA.Horizontal_Down) },
            { EclipseRibbonItemID.ImprintingAnnotationHorizontalLeft, Scanner(m => m.ScannerSettingsManager.ImprinterTextOrientationR, ScannerSetting.TextOrientationIA.Horizontal_Left) },
            { EclipseRibbonItemID.ImprintingAnnotationVerticalUp, Scanner(m => m.ScannerSettingsManager.ImprinterTextOrientationR, ScannerSetting.TextOrientationIA.Vertical_Up) },
            { EclipseRibbonItemID.ImprintingAnnotationVerticalRight, Scanner(m => m.ScannerSettingsManager.ImprinterTextOrientationR, ScannerSetting.TextOrientationIA.Vertical_Right) },
            { EclipseRibbonItemID.ImprintingAnnotationVerticalDown, Scanner(m => m.ScannerSettingsManager.ImprinterTextOrientationR, ScannerSetting.TextOrientationIA.Vertical_Down) },
            { EclipseRibbonItemID.ImprintingAnnotationVerticalLeft, Scanner(m => m.ScannerSettingsManager.ImprinterTextOrientationR, ScannerSetting.TextOrientationIA.Vertical_Left) },
            { EclipseRibbonItemID.ScanSettingsFeedModeUseSoftwareScanButtons, Scanner(m => m.ScannerSettingsManager.FeederMode, ScannerSetting.FeederMode.UseAppScanButton) },
            { EclipseRibbonItemID.ScanSettingsFeedModeSheetbySheet, Scanner(m => m.ScannerSettingsManager.FeederMode, ScannerSetting.FeederMode.SheetBySheet) },
            { EclipseRibbonItemID.ScanSettingsFeedModeUseScannerButton, Scanner(m => m.ScannerSettingsManager.FeederMode, ScannerSetting.FeederMode.UseScannerScanButton) },
            { EclipseRibbonItemID.ScanSettingsFeedModeStartWhenFeedingPaper, Scanner(m => m.ScannerSettingsManager.FeederMode, ScannerSetting.FeederMode.StartWhenFeedPaper) },
            { EclipseRibbonItemID.ScanSettingsContinuousPaper, Scanner(m => m.ScannerSettingsManager.ContinuousPaper, null) },
        };

        /// <summary>
        /// Edit items whose value is one of the scanner's own imprinter settings. Each selector
        /// runs on every use against the manager current at that moment, so no Setting object is
        /// held by the table.
        /// </summary>
        private static readonly Dictionary<EclipseRibbonItemID, Func<EScanSettingsManager, Setting>> sm_scannerEdits = new Dictionary<EclipseRibbonItemID, Func<EScanSettingsManager, Setting>>
        {
            { EclipseRibbonItemID.BarEditItemImprintingString, m => m.ScannerSettingsManager.ImprinterPrefix },
            { EclipseRibbonItemID.BarEditItemImprintingStartNumber, m => m.ScannerSettingsManager.ImprinterStartNumber },
            { EclipseRibbonItemID.BarEditItemIndexSetupCounterIncrement, m => m.ScannerSettingsManager.ImprinterCounterStep },
            { EclipseRibbonItemID.BarEditItemIndexSetupCounterLength, m => m.ScannerSettingsManager.ImprinterCounterLength },
            { EclipseRibbonItemID.BarEditItemImprintingAnnotationFontSize, m => m.ScannerSettingsManager.ImprinterFontSizeR },
        };

        /// <summary>
        /// This overload and the next keep the table initializers short; the compiler picks one by
        /// the ID's enum type, and a null value marks an on/off toggle.
        /// </summary>
        private static KeyValuePair<ScanSettingsID, object> Pair(ScanSettingsID id, object value)
        {
            return new KeyValuePair<ScanSettingsID, object>(id, value);
        }

        private static KeyValuePair<CorrectionsSettingsID, object> Pair(CorrectionsSettingsID id, object value)
        {
            return new KeyValuePair<CorrectionsSettingsID, object>(id, value);
        }

        /// <summary>
        /// Pairs a selector with a button's value; the selector runs only when the command runs,
        /// not when the table is built.
        /// </summary>
        private static KeyValuePair<Func<EScanSettingsManager, Setting>, object> Scanner(Func<EScanSettingsManager, Setting> setting, object value)
        {
            return new KeyValuePair<Func<EScanSettingsManager, Setting>, object>(setting, value);
        }

        private EScanSettingsManager ScanSettingsManager
        {
            // Read through the scan manager on each use, so a manager that has been replaced is
            // picked up without any stored reference.
            get { return m_eclipseScanManager.EScanSettingsManager; }
        }

        public static bool ScanSettings_IsScanSettingsRibbonItem(EclipseRibbonItemID id)
        {
            // The corrections tables are not included here, so a corrections item answers false
            // here and true in Vrs_IsVrsRibbonItem.
            return sm_scanSettingsButtons.ContainsKey(id) || sm_scanSettingsEdits.ContainsKey(id) || sm_scannerButtons.ContainsKey(id) || sm_scannerEdits.ContainsKey(id);
        }

        public static bool Vrs_IsVrsRibbonItem(EclipseRibbonItemID id)
        {
            return sm_correctionsButtons.ContainsKey(id) || sm_correctionsEdits.ContainsKey(id);
        }

        /// <summary>
        /// A scan setting's item takes its tooltip from the Toolkit's setting.
        /// </summary>
        public static bool IsUseToolkitTooltip(EclipseRibbonItemID id)
        {
            // The scanner tables are left out because their settings are reached through
            // selectors, not through a ScanSettingsID that GetController can take.
            return sm_scanSettingsButtons.ContainsKey(id) || sm_scanSettingsEdits.ContainsKey(id);
        }

        public void GetTooltipFromToolkit(EclipseRibbonItemID id, out string title, out string hint)
        {
            KeyValuePair<ScanSettingsID, object> button;
            // Precondition: the ID passes IsUseToolkitTooltip; any other ID makes the edits
            // indexer throw KeyNotFoundException. The buttons table is checked first.
            ScanSettingsID settingID = sm_scanSettingsButtons.TryGetValue(id, out button) ? button.Key : sm_scanSettingsEdits[id];
            Controller controller = ScanSettingsManager.GetController(settingID);
            // A setting with no controller gives empty strings for both the title and the hint,
            // not null.
            title = controller == null ? string.Empty : controller.Name;
            hint = controller == null ? string.Empty : controller.Tooltip;
        }

        /// <summary>
        /// The command of a settings button.
        /// </summary>
        private Action GetSettingCommand(EclipseRibbonItemID id)
        {
            // The tables are searched in a fixed order and the first match wins: scan buttons,
            // correction buttons, scanner buttons, then all edit items. Null means the ID is not a
            // settings item.
            KeyValuePair<ScanSettingsID, object> scanSetting;
            KeyValuePair<CorrectionsSettingsID, object> correction;
            KeyValuePair<Func<EScanSettingsManager, Setting>, object> scannerSetting;
            if (sm_scanSettingsButtons.TryGetValue(id, out scanSetting))
            {
                // The action reads the setting's value when it runs, so pressing a toggle twice
                // turns it on and then off again.
                return () => SetScanSetting(scanSetting.Key, scanSetting.Value);
            }
            if (sm_correctionsButtons.TryGetValue(id, out correction))
            {
                // The toggle is worked out against the current page's correction value. The
                // corrections manager's SetValue takes no third argument, unlike the scan settings
                // manager's.
                return () => m_eclipseScanManager.ECorrectionsManager.SetValue(correction.Key,
                    NextValue(m_eclipseScanManager.ECorrectionsManager.GetValue(correction.Key), correction.Value));
            }
            if (sm_scannerButtons.TryGetValue(id, out scannerSetting))
            {
                return () =>
                {
                    // The selector picks the Setting again on every click, then the new value is
                    // written through ValueObject.
                    Setting setting = scannerSetting.Key(ScanSettingsManager);
                    setting.ValueObject = NextValue(setting.ValueObject, scannerSetting.Value);
                };
            }
            if (sm_scanSettingsEdits.ContainsKey(id) || sm_correctionsEdits.ContainsKey(id) || sm_scannerEdits.ContainsKey(id) || IsJobEditItem(id))
            {
                // The action reads the item's EditValue when it runs, not when the command is
                // built. The cast throws if a listed ID belongs to an item that is not a
                // BarEditItem.
                return () => EditValueChanged(id, ((BarEditItem)RibbonForm.GetRibbonItem(id)).EditValue);
            }
            return null;
        }

        /// <summary>
        /// The value a button gives a setting: its own value, the other state of an on/off
        /// setting, or the setting's barcode types with the button's type added or taken away.
        /// </summary>
        private static object NextValue(object current, object value)
        {
            // A null button value toggles: true becomes false, and false, null or any non-bool
            // value becomes true.
            if (value == null)
            {
                return !(current is bool && (bool)current);
            }
            // XOR adds a type that is missing and removes one that is present. With Code128|QRCode
            // set, the QR button gives Code128, and the EAN button gives Code128|QRCode|EAN.
            if (value is BarcodeTypeFlags && current is BarcodeTypeFlags)
            {
                return (BarcodeTypeFlags)current ^ (BarcodeTypeFlags)value;
            }
            // Any other button sets its own value whatever the current one is, for example
            // ColorMode.Grayscale.
            return value;
        }

        /// <summary>
        /// Sets a scan setting (undoable). A separation mode turns separation on; a master image
        /// colour keeps master images.
        /// </summary>
        private void SetScanSetting(ScanSettingsID id, object value)
        {
            // The value is worked out against the setting's current value, so the barcode and
            // toggle rules of NextValue apply here as well.
            ScanSettingsManager.SetValue(id, NextValue(ScanSettingsManager.GetValue(id), value), true);
            // Choosing a patch code type sets three values in order. For PatchCodeT: PatchCodeType
            // becomes PatchCodeT, then DocumentSeparationMode becomes PatchCode, then
            // DocumentSeparationEnable becomes true.
            if (id == ScanSettingsID.DocumentSeparationMode || id == ScanSettingsID.PatchCodeType)
            {
                if (id == ScanSettingsID.PatchCodeType)
                {
                    ScanSettingsManager.SetValue(ScanSettingsID.DocumentSeparationMode, DocumentSeparationMode.PatchCode, true);
                }
                ScanSettingsManager.SetValue(ScanSettingsID.DocumentSeparationEnable, true, true);
            }
            else if (id == ScanSettingsID.MasterImageColorMode)
            {
                // The master image "off" button sets SaveMasterImage to Never directly through the
                // table, so it never reaches this branch.
                ScanSettingsManager.SetValue(ScanSettingsID.SaveMasterImage, ScannerSetting.SaveMasterImage.Always, true);
            }
        }

        /// <summary>
        /// A value in the setting's own type: an edit item gives text, decimals or booleans.
        /// </summary>
        private static object ConvertValue(object value, object current)
        {
            // A null current value gives no type to convert to, so the value is returned as it is;
            // a value already of the right type is returned unchanged as well.
            if (value == null || current == null || value.GetType() == current.GetType())
            {
                return value;
            }
            Type type = current.GetType();
            if (type.IsEnum)
            {
                // Enums are parsed from the value's text, which can be a member name or a number.
                // An unknown name throws ArgumentException.
                return Enum.Parse(type, value.ToString());
            }
            // For example, a spin edit's decimal 300 becomes int 300 when the setting holds an
            // int. A decimal 2.5 becomes 2, because conversion to int rounds half to even, and
            // text that cannot be parsed throws FormatException.
            return Convert.ChangeType(value, type);
        }

        #region Edit items

        /// <summary>
        /// The job and index-field items that EditValueChanged handles in its switch.
        /// GetSettingCommand uses this list so these items get an edit action too.
        /// </summary>
        private static bool IsJobEditItem(EclipseRibbonItemID id)
        {
            switch (id)
            {
                case EclipseRibbonItemID.BarEditItemCurrentJob:
                case EclipseRibbonItemID.BarEditItemNextBatchName:
                case EclipseRibbonItemID.BarEditItemReleaseScript:
                case EclipseRibbonItemID.BarEditItemDeleteFirstPage:
                case EclipseRibbonItemID.BarEditItemDeleteBatchAfterExport:
                case EclipseRibbonItemID.BarEditItemCreateNewBatchAfterExport:
                case EclipseRibbonItemID.BarEditItemBackgroundExport:
                case EclipseRibbonItemID.BarEditItemPDFOptions:
                case EclipseRibbonItemID.BarEditItemDefaultProfile:
                case EclipseRibbonItemID.BarEditScanningDocument:
                case EclipseRibbonItemID.BarEditItemCurrentDocument:
                case EclipseRibbonItemID.BarEditItemCurrentImageIndex:
                case EclipseRibbonItemID.BarEditItemTrackBarImageZoomScale:
                case EclipseRibbonItemID.BarEditItemIndexSetupEntryLabel:
                case EclipseRibbonItemID.BarEditItemIndexSetupEntryDefault:
                case EclipseRibbonItemID.BarEditItemIndexFieldFormat:
                case EclipseRibbonItemID.BarEditItemIndexSetupType:
                case EclipseRibbonItemID.BarEditItemIndexSetupIndexLocatedOnPage:
                case EclipseRibbonItemID.BarEditItemIndexSetupEntryReadOnly:
                case EclipseRibbonItemID.BarCheckEditIndexFieldRequired:
                case EclipseRibbonItemID.IndexSetupCheckEditShowInDocTitle:
                case EclipseRibbonItemID.IndexSetupSpinEditMinLength:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// A user's new value in an edit item goes to what the item shows.
        /// </summary>
        private void EditValueChanged(EclipseRibbonItemID id, object value)
        {
            ScanSettingsID scanSetting;
            CorrectionsSettingsID correction;
            Func<EScanSettingsManager, Setting> scannerSetting;
            // The tables are tried in the same order as in GetSettingCommand, and each match
            // returns, so the job switch below only sees IDs that are in none of them.
            if (sm_scanSettingsEdits.TryGetValue(id, out scanSetting))
            {
                // The value is converted to the setting's current type. For example, the DPI combo
                // gives text, and the text is converted to whatever type ActiveDPI holds.
                ScanSettingsManager.SetValue(scanSetting, ConvertValue(value, ScanSettingsManager.GetValue(scanSetting)), true);
                return;
            }
            if (sm_correctionsEdits.TryGetValue(id, out correction))
            {
                // For example, the tenths track bar at 5 gives 50, and the spin edit or the
                // full-degrees track bar at 3 gives 300. The product is then converted to the
                // correction's own type.
                if (correction == CorrectionsSettingsID.RelativeRotateAngle)
                {
                    // The angle is in hundredths of a degree; the items give degrees or tenths.
                    value = Convert.ToDecimal(value) * (id == EclipseRibbonItemID.BarEditItemTrackBarVRSRotateTenthsofDegrees ? 10 : 100);
                }
                m_eclipseScanManager.ECorrectionsManager.SetValue(correction, ConvertValue(value, m_eclipseScanManager.ECorrectionsManager.GetValue(correction)));
                return;
            }
            if (sm_scannerEdits.TryGetValue(id, out scannerSetting))
            {
                // The Setting is chosen at call time, and its current ValueObject gives the target
                // type for the conversion.
                Setting setting = scannerSetting(ScanSettingsManager);
                setting.ValueObject = ConvertValue(value, setting.ValueObject);
                return;
            }
            // Convert.ToString gives an empty string for null, so the text cases never receive
            // null.
            string text = Convert.ToString(value);
            DiskJob job = m_jobsManager.CurrentJob;
            switch (id)
            {
                case EclipseRibbonItemID.BarEditItemCurrentJob:
                    // A new job opens only when a name was chosen and AskAndPublish was not
                    // cancelled; on Cancel the open job stays.
                    if (!string.IsNullOrEmpty(text) && m_jobsManager.AskAndPublish() != System.Windows.Forms.DialogResult.Cancel)
                    {
                        OpenJob(text);
                    }
                    break;
                case EclipseRibbonItemID.BarEditItemNextBatchName:
                    m_jobsManager.SetNextBatch(text, false);
                    break;
                case EclipseRibbonItemID.BarEditItemReleaseScript:
                    m_jobsManager.SetCurrentReleaseScript(text);
                    break;
                case EclipseRibbonItemID.BarEditItemDeleteFirstPage:
                    // Each profile case writes one property of the job's profile and then calls
                    // ChangeJobSettings.
                    job.Profile.DeleteFirstPageWhenReleasing = Convert.ToBoolean(value);
                    m_jobsManager.ChangeJobSettings();
                    break;
                case EclipseRibbonItemID.BarEditItemDeleteBatchAfterExport:
                    job.Profile.IsDeleteBatchAfterExport = Convert.ToBoolean(value);
                    m_jobsManager.ChangeJobSettings();
                    break;
                case EclipseRibbonItemID.BarEditItemCreateNewBatchAfterExport:
                    job.Profile.IsCreateBatchAfterExport = Convert.ToBoolean(value);
                    m_jobsManager.ChangeJobSettings();
                    break;
                case EclipseRibbonItemID.BarEditItemBackgroundExport:
                    job.Profile.IsBackgroundExport = Convert.ToBoolean(value);
                    m_jobsManager.ChangeJobSettings();
                    break;
                case EclipseRibbonItemID.BarEditItemPDFOptions:
                    // The combo's text must be a PDFOptionsType name; any other text makes
                    // Enum.Parse throw.
                    job.Profile.PDFOptions = (PDFOptionsType)Enum.Parse(typeof(PDFOptionsType), text);
                    m_jobsManager.ChangeJobSettings();
                    break;
                case EclipseRibbonItemID.BarEditItemDefaultProfile:
                    // The default profile is stored with the job and also loaded at once for the
                    // current scanner.
                    job.Settings.AssociatedProfile = text;
                    ScanSettingsManager.LoadScanProfile(text, ScanSettingsManager.CurrentScannerName);
                    m_jobsManager.ChangeJobSettings();
                    break;
                case EclipseRibbonItemID.ScanProfileCombo:
                    // This combo only loads the profile; the job's associated profile is left
                    // unchanged.
                    ScanSettingsManager.LoadScanProfile(text, ScanSettingsManager.CurrentScannerName);
                    break;
                case EclipseRibbonItemID.BarEditScanningDocument:
                    m_jobsManager.SetScanningDocument(text);
                    break;
                case EclipseRibbonItemID.BarEditItemCurrentDocument:
                    // Convert.ToInt32 turns the spin edit's number, for example decimal 2, into
                    // the document number passed on.
                    m_jobsManager.MoveToDocument(Convert.ToInt32(value));
                    break;
                case EclipseRibbonItemID.BarEditItemCurrentImageIndex:
                    m_jobsManager.SetCurrentByExtendedIndex(Convert.ToInt32(value));
                    break;
                case EclipseRibbonItemID.BarEditItemTrackBarImageZoomScale:
                    // The track bar's position is passed on as the zoom scale.
                    m_singleImageViewerManager.Zoom_SetZoomScale(Convert.ToInt32(value));
                    break;
                case EclipseRibbonItemID.BarEditItemIndexSetupEntryLabel:
                    m_jobsManager.SetCurrentIndexFieldLabel(text);
                    break;
                case EclipseRibbonItemID.BarEditItemIndexSetupEntryDefault:
                    m_jobsManager.SetCurrentIndexFieldDefault(text);
                    break;
                case EclipseRibbonItemID.BarEditItemIndexFieldFormat:
                    m_jobsManager.SetCurrentIndexFieldFormat(text);
                    break;
                case EclipseRibbonItemID.BarEditItemIndexSetupType:
                    // UpdateUI_IndexSetup fills this combo with Enum.GetNames, so every choice
                    // parses back to its enum value.
                    m_jobsManager.SetCurrentIndexFieldType((IndexFieldInfo.Type)Enum.Parse(typeof(IndexFieldInfo.Type), text));
                    break;
                case EclipseRibbonItemID.BarEditItemIndexSetupIndexLocatedOnPage:
                    m_jobsManager.SetCurrentIndexFieldOnPage(Convert.ToInt32(value));
                    break;
                case EclipseRibbonItemID.BarEditItemIndexSetupEntryReadOnly:
                    m_jobsManager.SetCurrentIndexFieldReadOnly(Convert.ToBoolean(value));
                    break;
                case EclipseRibbonItemID.BarCheckEditIndexFieldRequired:
                    m_jobsManager.SetCurrentIndexFieldRequired(Convert.ToBoolean(value));
                    break;
                case EclipseRibbonItemID.IndexSetupCheckEditShowInDocTitle:
                    m_jobsManager.SetCurrentIndexFieldShowInDocTitle(Convert.ToBoolean(value));
                    break;
                case EclipseRibbonItemID.IndexSetupSpinEditMinLength:
                    m_jobsManager.SetCurrentIndexFieldMinimumLength(Convert.ToInt32(value));
                    break;
            }
        }

        /// <summary>
        /// The picked index field is the one set up.
        /// </summary>
        private void IndexFieldsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The m_updatingUI guard keeps a selection made while the UI is being refreshed from
            // being sent back to the jobs manager. An index of -1, meaning nothing is selected, is
            // ignored.
            if (!m_updatingUI && m_indexFieldsList.SelectedIndex >= 0 && m_jobsManager.CurrentJob != null)
            {
                // SelectedIndex is read inside the lambda, so the position used is the one current
                // when Run calls it.
                Run(() => m_jobsManager.SetCurrentIndexFieldPosition(m_indexFieldsList.SelectedIndex));
            }
        }

        /// <summary>
        /// The current index field was dropped at another place of the fields' order.
        /// </summary>
        private void IndexFieldsList_ItemMoved(object sender, EventArgs e)
        {
            // After a drop, the selected index is the moved field's new place, and that index
            // becomes the target position.
            if (!m_updatingUI && m_jobsManager.CurrentJob != null)
            {
                // As in the selection handler, the index is read when the lambda runs.
                Run(() => m_jobsManager.MoveCurrentIndexFieldTo(m_indexFieldsList.SelectedIndex));
            }
        }

        #endregion

        #region Update UI

        /// <summary>
        /// The job's settings: the jobs list and the open job, its next batch name, batches
        /// folder, release script and release options.
        /// </summary>
        private void UpdateUI_JobSettings()
        {
            IRibbonForm form = RibbonForm;
            DiskJob job = m_jobsManager.CurrentJob;
            // The jobs list is filled even when no job is open, so that a job can be picked from
            // it; the value is then null.
            SetComboItems(EclipseRibbonItemID.BarEditItemCurrentJob, m_jobsManager.JobsList.Select(j => j.Name));
            form.SetValue(EclipseRibbonItemID.BarEditItemCurrentJob, job == null ? null : job.Name);
            if (job == null)
            {
                // With no job open, the job's own settings are left showing their last values.
                return;
            }
            form.SetValue(EclipseRibbonItemID.BarEditItemNextBatchName, m_jobsManager.NextBatchName);
            form.SetValue(EclipseRibbonItemID.BarEditItemJobSettingsBatchPath, job.JobBatchesPath());
            SetComboItems(EclipseRibbonItemID.BarEditItemReleaseScript, m_jobsManager.ReleaseScripts.Select(script => script.Name));
            form.SetValue(EclipseRibbonItemID.BarEditItemReleaseScript, m_jobsManager.CurrentReleaseScriptName());
            // The profile names are listed for the scanner current at this moment, so they are the
            // same as the ScanProfileCombo list.
            SetComboItems(EclipseRibbonItemID.BarEditItemDefaultProfile, ScanSettingsManager.GetScanProfileNameList(ScanSettingsManager.CurrentScannerName).Select(profile => profile.ProfileName));
            form.SetValue(EclipseRibbonItemID.BarEditItemDefaultProfile, job.Settings.AssociatedProfile);
            // The four release options are shown as check states of the job's profile.
            form.SetCheck(EclipseRibbonItemID.BarEditItemDeleteFirstPage, job.Profile.DeleteFirstPageWhenReleasing);
            form.SetCheck(EclipseRibbonItemID.BarEditItemDeleteBatchAfterExport, job.Profile.IsDeleteBatchAfterExport);
            form.SetCheck(EclipseRibbonItemID.BarEditItemCreateNewBatchAfterExport, job.Profile.IsCreateBatchAfterExport);
            form.SetCheck(EclipseRibbonItemID.BarEditItemBackgroundExport, job.Profile.IsBackgroundExport);
        }

        /// <summary>
        /// Fills a combo box when its items changed (the form fills it on its window's thread).
        /// </summary>
        private void SetComboItems(EclipseRibbonItemID id, IEnumerable<string> items)
        {
            IRibbonForm form = RibbonForm;
            // The items are boxed into an object array so that they can be compared with the
            // combo's items and passed to ComboBox_SetItems.
            object[] values = items.Cast<object>().ToArray();
            // The items are replaced only when the window exists and the list differs in content
            // or order. For example, "A","B" against "A","B" does nothing, while "A","B" against
            // "A" refills. A call made before the handle exists sets nothing, and a later call
            // finds the difference.
            if (form.GetMainForm().IsHandleCreated && !values.SequenceEqual(Enumerable.Range(0, form.ComboBox_GetItemsCount(id)).Select(i => form.ComboBox_GetItem(id, i))))
            {
                form.ComboBox_SetItems(id, values);
            }
        }

        /// <summary>
        /// The index setup: the job's fields in the fields list, the current field's settings.
        /// </summary>
        private void UpdateUI_IndexSetup()
        {
            IndexField[] fields = m_jobsManager.IndexFieldsList;
            // No fields list control, or no fields from the jobs manager, leaves the index setup
            // as it is.
            if (m_indexFieldsList == null || fields == null)
            {
                return;
            }
            IRibbonForm form = RibbonForm;
            string[] labels = fields.Select(field => field.Label).ToArray();
            // The labels are compared with the list's texts, so renaming one field or reordering
            // them rebuilds the list, and an unchanged list is left alone.
            if (!labels.SequenceEqual(Enumerable.Range(0, m_indexFieldsList.ItemCount).Select(m_indexFieldsList.GetItemText)))
            {
                m_indexFieldsList.SetItems(labels);
            }
            IndexField current = m_jobsManager.CurrentIndexField;
            // IndexOf gives -1 when the current field is not in the array, which clears the
            // selection.
            m_indexFieldsList.SelectedIndex = current == null ? -1 : Array.IndexOf(fields, current);
            if (current == null)
            {
                return;
            }
            form.SetValue(EclipseRibbonItemID.IndexSetupFields, current.Label);
            form.SetValue(EclipseRibbonItemID.BarEditItemIndexSetupEntryLabel, current.Label);
            form.SetValue(EclipseRibbonItemID.BarEditItemIndexSetupEntryDefault, current.Default);
            form.SetValue(EclipseRibbonItemID.BarEditItemIndexFieldFormat, current.Format);
            // The type combo lists every enum name, and the current type's name is then selected
            // in it.
            SetComboItems(EclipseRibbonItemID.BarEditItemIndexSetupType, Enum.GetNames(typeof(IndexFieldInfo.Type)));
            form.SetValue(EclipseRibbonItemID.BarEditItemIndexSetupType, current.FieldType.ToString());
            form.SetValue(EclipseRibbonItemID.IndexSetupSpinEditMinLength, current.MinimumLength);
            form.SetCheck(EclipseRibbonItemID.BarEditItemIndexSetupEntryReadOnly, current.ReadOnly);
            form.SetCheck(EclipseRibbonItemID.BarCheckEditIndexFieldRequired, current.Required);
            form.SetCheck(EclipseRibbonItemID.IndexSetupCheckEditShowInDocTitle, current.ShowInDocTitle);
            form.SetCheck(EclipseRibbonItemID.IndexSetupStickyValue, current.Sticky);
            form.SetEnable(EclipseRibbonItemID.IndexSetupDefaultSetup, true);
            // The choice items drop-down is enabled only for a choice list, matching the pop-up
            // that SetupCurrentIndexFieldType opens.
            form.SetEnable(EclipseRibbonItemID.ChoiceDefaultItems, current.FieldType == IndexFieldInfo.Type.ChoiceList);
        }

        /// <summary>
        /// The scan settings' buttons are enabled as their settings are (the scanner can, the
        /// licence allows) and checked as the settings are set.
        /// </summary>
        public void ScanSettings_ChecktoEnableScanSettings()
        {
            // While scanning, or in key-from-image mode, the enabled states are left as they were.
            if (!IsJobOpen || IsScanning || m_viewersManager.WorkingMode == EclipseWorkingMode.KeyFromImage)
            {
                return;
            }
            IRibbonForm form = RibbonForm;
            foreach (KeyValuePair<EclipseRibbonItemID, KeyValuePair<ScanSettingsID, object>> item in sm_scanSettingsButtons)
            {
                // Buttons that share a setting, such as the three colour modes, all take their
                // setting's Enabled. Buttons without a controller, or missing from the form, are
                // skipped.
                Controller controller = ScanSettingsManager.GetController(item.Value.Key);
                if (controller != null && form.GetRibbonItem(item.Key) != null)
                {
                    form.SetEnable(item.Key, controller.Enabled);
                }
            }
        }

        /// <summary>
        /// The corrections' buttons are enabled when the page's corrections are.
        /// </summary>
        public void Vrs_ChecktoEnableVrsCorrections()
        {
            if (!IsJobOpen || IsScanning)
            {
                return;
            }
            IRibbonForm form = RibbonForm;
            // One flag covers every corrections item; it is false when no page is current.
            bool enabled = m_eclipseScanManager.ECorrectionsManager.Enabled && m_jobsManager.CurrentPage != null;
            // Both the buttons and the edit items are included, so sliders and spin edits follow
            // the same flag.
            foreach (EclipseRibbonItemID id in sm_correctionsButtons.Keys.Concat(sm_correctionsEdits.Keys))
            {
                if (form.GetRibbonItem(id) != null)
                {
                    form.SetEnable(id, enabled);
                }
            }
        }

        /// <summary>
        /// The check buttons show the settings' state.
        /// </summary>
        private void ScanSettings_UpdateChecks()
        {
            // With no job open, the check states are not touched.
            if (!IsJobOpen)
            {
                return;
            }
            foreach (KeyValuePair<EclipseRibbonItemID, KeyValuePair<ScanSettingsID, object>> item in sm_scanSettingsButtons)
            {
                object current = ScanSettingsManager.GetValue(item.Value.Key);
                object value = item.Value.Value;
                // A toggle is checked when its setting is true. A barcode button is checked when
                // its type is in the set: with Code128|QRCode set, QR is checked and EAN is not.
                // Any other button is checked only when its value equals the current one, so
                // exactly one of the colour-mode buttons is checked.
                bool check = value == null ? current is bool && (bool)current
                    : value is BarcodeTypeFlags && current is BarcodeTypeFlags ? ((BarcodeTypeFlags)current & (BarcodeTypeFlags)value) != 0
                    : value.Equals(current);
                SetCheckIfCheckable(item.Key, check);
            }
            // The DPI and paper size lists show the values allowed and the setting's value.
            SetComboItems(EclipseRibbonItemID.BarEditItemScanSettingsDPI, ScanSettingsManager.ActiveDPI.EnabledValues.Select(dpi => dpi.ToString()));
            // The allowed values are refreshed before each value is set, so the value can be found
            // in the list.
            SetComboItems(EclipseRibbonItemID.BarEditItemScanSettingsPaperSize, ScanSettingsManager.PaperSize.EnabledValues.Select(size => size.ToString()));
            RibbonForm.SetValue(EclipseRibbonItemID.BarEditItemScanSettingsDPI, ScanSettingsManager.ActiveDPI.Value.ToString());
            RibbonForm.SetValue(EclipseRibbonItemID.BarEditItemScanSettingsPaperSize, ScanSettingsManager.PaperSize.Value.ToString());
            // The scan profile bar shows the scanner, lists its profiles and shows the current one.
            RibbonForm.SetText(EclipseRibbonItemID.BarStaticItemExpressScanProfile, ScanSettingsManager.CurrentScannerName);
            SetComboItems(EclipseRibbonItemID.ScanProfileCombo, ScanSettingsManager.GetScanProfileNameList(ScanSettingsManager.CurrentScannerName).Select(profile => profile.ProfileName));
            RibbonForm.SetValue(EclipseRibbonItemID.ScanProfileCombo, ScanSettingsManager.CurrentScanProfileName);
            // The edit items show their settings' values (the job's, once it is opened).
            foreach (KeyValuePair<EclipseRibbonItemID, ScanSettingsID> edit in sm_scanSettingsEdits)
            {
                object value = ScanSettingsManager.GetValue(edit.Value);
                // The values are compared as text, so an int 300 and the text "300" count as equal
                // and are not set again. Items missing from the form are skipped.
                if (RibbonForm.GetRibbonItem(edit.Key) != null && Convert.ToString(RibbonForm.GetValue(edit.Key)) != Convert.ToString(value))
                {
                    RibbonForm.SetValue(edit.Key, value);
                }
            }
            // The enable passes run after the checks and apply their own guards, so a call during
            // scanning updates the checks only.
            ScanSettings_ChecktoEnableScanSettings();
            Vrs_ChecktoEnableVrsCorrections();
        }

        private void SetCheckIfCheckable(EclipseRibbonItemID id, bool check)
        {
            BarItem item = RibbonForm.GetRibbonItem(id);
            BarButtonItem button = item as BarButtonItem;
            // Only check items and check-style buttons take a check state; plain buttons that are
            // in the tables are left unchanged.
            if (item is BarCheckItem || (button != null && (button.ButtonStyle == BarButtonStyle.Check || button.ButtonStyle == BarButtonStyle.CheckDropDown)))
            {
                RibbonForm.SetCheck(id, check);
            }
        }

        #endregion
    }
}
