namespace Galtarix.Eclipse.EclipseScanManagement.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Galtarix.Eclipse.EclipseScanManagement.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        private static string Get(string name)
        {
            return ResourceManager.GetString(name, resourceCulture);
        }

        internal static string A_REMARK_RANGEofERRORorWARNING { get { return Get("A_REMARK_RANGEofERRORorWARNING"); } }
        internal static string EclipseScanManager_Error_NoEffectiveRawColorFormat { get { return Get("EclipseScanManager_Error_NoEffectiveRawColorFormat"); } }
        internal static string EclipseScanManager_Error_NotInitialized { get { return Get("EclipseScanManager_Error_NotInitialized"); } }
        internal static string EclipseScanManager_UndoEclipseScanSettingsDescriptionFormat { get { return Get("EclipseScanManager_UndoEclipseScanSettingsDescriptionFormat"); } }
        internal static string EclipseScanManager_UndoVrsCorrectionsSettingsDescriptionFormat { get { return Get("EclipseScanManager_UndoVrsCorrectionsSettingsDescriptionFormat"); } }
        internal static string EclipseScanManager_UndoVrsCorrectionsSettingsPushButtonDescriptionFormat { get { return Get("EclipseScanManager_UndoVrsCorrectionsSettingsPushButtonDescriptionFormat"); } }
        internal static string EclipseScanManager_UndoVrsScanSettingsDescriptionFormat { get { return Get("EclipseScanManager_UndoVrsScanSettingsDescriptionFormat"); } }
        internal static string EclipseScanManager_UndoVrsScanSettingsPushButtonDescriptionFormat { get { return Get("EclipseScanManager_UndoVrsScanSettingsPushButtonDescriptionFormat"); } }
        internal static string Ex_BarCodeValidationMaskInvalid { get { return Get("Ex_BarCodeValidationMaskInvalid"); } }
        internal static string Ex_DSBarcodeConflictWithIndexingBarcodes { get { return Get("Ex_DSBarcodeConflictWithIndexingBarcodes"); } }
        internal static string Ex_ScanProfileNameAlreadyExists { get { return Get("Ex_ScanProfileNameAlreadyExists"); } }
        internal static string Ex_ScanProfileNameEmpty { get { return Get("Ex_ScanProfileNameEmpty"); } }
        internal static string Ex_ScanProfileNameInvalidChar { get { return Get("Ex_ScanProfileNameInvalidChar"); } }
        internal static string Ex_ScanProfileNameNotFound { get { return Get("Ex_ScanProfileNameNotFound"); } }
        internal static string Ex_ScanProfileNameTooLong { get { return Get("Ex_ScanProfileNameTooLong"); } }
        internal static string Ex_SettingIsNotCapable { get { return Get("Ex_SettingIsNotCapable"); } }
        internal static string Ex_SettingValueIsNotCapable { get { return Get("Ex_SettingValueIsNotCapable"); } }
        internal static string Msg_FileNotFoundFormat { get { return Get("Msg_FileNotFoundFormat"); } }
        internal static string Msg_ReserveFailed_Default { get { return Get("Msg_ReserveFailed_Default"); } }
        internal static string Msg_ReserveFailed_DriveNotInstalled { get { return Get("Msg_ReserveFailed_DriveNotInstalled"); } }
        internal static string Msg_ReserveFailed_DriverInitFailed { get { return Get("Msg_ReserveFailed_DriverInitFailed"); } }
        internal static string Msg_ReserveFailed_ScannerInUse { get { return Get("Msg_ReserveFailed_ScannerInUse"); } }
        internal static string PredefineScanProfileName_Automatic { get { return Get("PredefineScanProfileName_Automatic"); } }
        internal static string PredefineScanProfileName_Color { get { return Get("PredefineScanProfileName_Color"); } }
        internal static string PredefineScanProfileName_Default { get { return Get("PredefineScanProfileName_Default"); } }
        internal static string PredefineScanProfileName_FolderScan { get { return Get("PredefineScanProfileName_FolderScan"); } }
        internal static string PredefineScanProfileName_NetworkScanner { get { return Get("PredefineScanProfileName_NetworkScanner"); } }
        internal static string ScanProfilesManager_Error_NotInitialized { get { return Get("ScanProfilesManager_Error_NotInitialized"); } }
        internal static string SettingsName_AdvancedClarity { get { return Get("SettingsName_AdvancedClarity"); } }
        internal static string SettingsName_AdvancedClarityValue { get { return Get("SettingsName_AdvancedClarityValue"); } }
        internal static string SettingsName_AnalyzeColor { get { return Get("SettingsName_AnalyzeColor"); } }
        internal static string SettingsName_AutoBrightness { get { return Get("SettingsName_AutoBrightness"); } }
        internal static string SettingsName_AutoCrop { get { return Get("SettingsName_AutoCrop"); } }
        internal static string SettingsName_AutoRotate { get { return Get("SettingsName_AutoRotate"); } }
        internal static string SettingsName_BackgroundSmoothing { get { return Get("SettingsName_BackgroundSmoothing"); } }
        internal static string SettingsName_BackgroundSmoothingColor { get { return Get("SettingsName_BackgroundSmoothingColor"); } }
        internal static string SettingsName_BackgroundSmoothingValue { get { return Get("SettingsName_BackgroundSmoothingValue"); } }
        internal static string SettingsName_BarCodeChecksum { get { return Get("SettingsName_BarCodeChecksum"); } }
        internal static string SettingsName_BarcodeEnable { get { return Get("SettingsName_BarcodeEnable"); } }
        internal static string SettingsName_BarcodeMaxPerPage { get { return Get("SettingsName_BarcodeMaxPerPage"); } }
        internal static string SettingsName_BarcodeMinLength { get { return Get("SettingsName_BarcodeMinLength"); } }
        internal static string SettingsName_BarcodeSettingsFormat { get { return Get("SettingsName_BarcodeSettingsFormat"); } }
        internal static string SettingsName_BarcodeTypes { get { return Get("SettingsName_BarcodeTypes"); } }
        internal static string SettingsName_BlankImageContentSensitivity { get { return Get("SettingsName_BlankImageContentSensitivity"); } }
        internal static string SettingsName_BlankImageDetection { get { return Get("SettingsName_BlankImageDetection"); } }
        internal static string SettingsName_BlankImageIgnoreHoles { get { return Get("SettingsName_BlankImageIgnoreHoles"); } }
        internal static string SettingsName_Brightness { get { return Get("SettingsName_Brightness"); } }
        internal static string SettingsName_BWColorDropout { get { return Get("SettingsName_BWColorDropout"); } }
        internal static string SettingsName_ColorDetectContentSensitivity { get { return Get("SettingsName_ColorDetectContentSensitivity"); } }
        internal static string SettingsName_ColorDetectSmallObjectSensitivity { get { return Get("SettingsName_ColorDetectSmallObjectSensitivity"); } }
        internal static string SettingsName_Contrast { get { return Get("SettingsName_Contrast"); } }
        internal static string SettingsName_CorrectionsAutoRotate { get { return Get("SettingsName_CorrectionsAutoRotate"); } }
        internal static string SettingsName_CoverOpenAction { get { return Get("SettingsName_CoverOpenAction"); } }
        internal static string SettingsName_DeleteBlankImages { get { return Get("SettingsName_DeleteBlankImages"); } }
        internal static string SettingsName_Deskew { get { return Get("SettingsName_Deskew"); } }
        internal static string SettingsName_DeskewContent { get { return Get("SettingsName_DeskewContent"); } }
        internal static string SettingsName_DeskewEdges { get { return Get("SettingsName_DeskewEdges"); } }
        internal static string SettingsName_DespeckleSize { get { return Get("SettingsName_DespeckleSize"); } }
        internal static string SettingsName_DetectColor { get { return Get("SettingsName_DetectColor"); } }
        internal static string SettingsName_DetectColorDetectSmallColorObjects { get { return Get("SettingsName_DetectColorDetectSmallColorObjects"); } }
        internal static string SettingsName_DetectColorIgnoreBackgroundColor { get { return Get("SettingsName_DetectColorIgnoreBackgroundColor"); } }
        internal static string SettingsName_DPI { get { return Get("SettingsName_DPI"); } }
        internal static string SettingsName_EdgeCleanup { get { return Get("SettingsName_EdgeCleanup"); } }
        internal static string SettingsName_EdgeFill { get { return Get("SettingsName_EdgeFill"); } }
        internal static string SettingsName_EffectiveRawImage { get { return Get("SettingsName_EffectiveRawImage"); } }
        internal static string SettingsName_Feeder { get { return Get("SettingsName_Feeder"); } }
        internal static string SettingsName_FeederSpeed { get { return Get("SettingsName_FeederSpeed"); } }
        internal static string SettingsName_Gamma { get { return Get("SettingsName_Gamma"); } }
        internal static string SettingsName_GrayColorDropout { get { return Get("SettingsName_GrayColorDropout"); } }
        internal static string SettingsName_Halftone { get { return Get("SettingsName_Halftone"); } }
        internal static string SettingsName_HalftoneDensity { get { return Get("SettingsName_HalftoneDensity"); } }
        internal static string SettingsName_HolePunchRemoval { get { return Get("SettingsName_HolePunchRemoval"); } }
        internal static string SettingsName_IgnorePictures { get { return Get("SettingsName_IgnorePictures"); } }
        internal static string SettingsName_LineThickness { get { return Get("SettingsName_LineThickness"); } }
        internal static string SettingsName_LongPaper { get { return Get("SettingsName_LongPaper"); } }
        internal static string SettingsName_MergeSides { get { return Get("SettingsName_MergeSides"); } }
        internal static string SettingsName_MultifeedAction { get { return Get("SettingsName_MultifeedAction"); } }
        internal static string SettingsName_MultifeedDetect { get { return Get("SettingsName_MultifeedDetect"); } }
        internal static string SettingsName_MultifeedSensitivity { get { return Get("SettingsName_MultifeedSensitivity"); } }
        internal static string SettingsName_OriginalSettings { get { return Get("SettingsName_OriginalSettings"); } }
        internal static string SettingsName_OutOfPaperAction { get { return Get("SettingsName_OutOfPaperAction"); } }
        internal static string SettingsName_Output_color { get { return Get("SettingsName_Output_color"); } }
        internal static string SettingsName_OutputColor { get { return Get("SettingsName_OutputColor"); } }
        internal static string SettingsName_PageOrientation { get { return Get("SettingsName_PageOrientation"); } }
        internal static string SettingsName_PageScanned { get { return Get("SettingsName_PageScanned"); } }
        internal static string SettingsName_PaperJamAction { get { return Get("SettingsName_PaperJamAction"); } }
        internal static string SettingsName_PaperOrientation { get { return Get("SettingsName_PaperOrientation"); } }
        internal static string SettingsName_PaperSize { get { return Get("SettingsName_PaperSize"); } }
        internal static string SettingsName_PatchcodeEnable { get { return Get("SettingsName_PatchcodeEnable"); } }
        internal static string SettingsName_PatchCodeSearchDirections { get { return Get("SettingsName_PatchCodeSearchDirections"); } }
        internal static string SettingsName_PreferenceRawImageColorMode { get { return Get("SettingsName_PreferenceRawImageColorMode"); } }
        internal static string SettingsName_PreperenceRawImageColorMode { get { return Get("SettingsName_PreperenceRawImageColorMode"); } }
        internal static string SettingsName_RawImageColorMode { get { return Get("SettingsName_RawImageColorMode"); } }
        internal static string SettingsName_RawImageSaveMode { get { return Get("SettingsName_RawImageSaveMode"); } }
        internal static string SettingsName_RescanSettingsFeeder { get { return Get("SettingsName_RescanSettingsFeeder"); } }
        internal static string SettingsName_RotateBack { get { return Get("SettingsName_RotateBack"); } }
        internal static string SettingsName_RotateFront { get { return Get("SettingsName_RotateFront"); } }
        internal static string SettingsName_Sides { get { return Get("SettingsName_Sides"); } }
        internal static string SettingsName_SnaptoWhite { get { return Get("SettingsName_SnaptoWhite"); } }
        internal static string SettingsName_TargetPage { get { return Get("SettingsName_TargetPage"); } }
        internal static string SettingsName_UseHVRS { get { return Get("SettingsName_UseHVRS"); } }
        internal static string SettingsName_VrsRawColor { get { return Get("SettingsName_VrsRawColor"); } }
        internal static string SettingsValue_ADF { get { return Get("SettingsValue_ADF"); } }
        internal static string SettingsValue_Always { get { return Get("SettingsValue_Always"); } }
        internal static string SettingsValue_BW { get { return Get("SettingsValue_BW"); } }
        internal static string SettingsValue_Color { get { return Get("SettingsValue_Color"); } }
        internal static string SettingsValue_ColorDropoutBlue { get { return Get("SettingsValue_ColorDropoutBlue"); } }
        internal static string SettingsValue_ColorDropoutCustom { get { return Get("SettingsValue_ColorDropoutCustom"); } }
        internal static string SettingsValue_ColorDropoutGreen { get { return Get("SettingsValue_ColorDropoutGreen"); } }
        internal static string SettingsValue_ColorDropoutNone { get { return Get("SettingsValue_ColorDropoutNone"); } }
        internal static string SettingsValue_ColorDropoutRed { get { return Get("SettingsValue_ColorDropoutRed"); } }
        internal static string SettingsValue_CropTool { get { return Get("SettingsValue_CropTool"); } }
        internal static string SettingsValue_Duplex { get { return Get("SettingsValue_Duplex"); } }
        internal static string SettingsValue_FeederSpeedFast { get { return Get("SettingsValue_FeederSpeedFast"); } }
        internal static string SettingsValue_FeederSpeedSlow { get { return Get("SettingsValue_FeederSpeedSlow"); } }
        internal static string SettingsValue_Flatbed { get { return Get("SettingsValue_Flatbed"); } }
        internal static string SettingsValue_Grayscale { get { return Get("SettingsValue_Grayscale"); } }
        internal static string SettingsValue_Landscape { get { return Get("SettingsValue_Landscape"); } }
        internal static string SettingsValue_MultifeedActionAutoResolve { get { return Get("SettingsValue_MultifeedActionAutoResolve"); } }
        internal static string SettingsValue_MultifeedActionBeep { get { return Get("SettingsValue_MultifeedActionBeep"); } }
        internal static string SettingsValue_MultifeedActionIgnore { get { return Get("SettingsValue_MultifeedActionIgnore"); } }
        internal static string SettingsValue_MultifeedActionNone { get { return Get("SettingsValue_MultifeedActionNone"); } }
        internal static string SettingsValue_MultifeedActionRetunError { get { return Get("SettingsValue_MultifeedActionRetunError"); } }
        internal static string SettingsValue_MultifeedSensitivityHigh { get { return Get("SettingsValue_MultifeedSensitivityHigh"); } }
        internal static string SettingsValue_MultifeedSensitivityLow { get { return Get("SettingsValue_MultifeedSensitivityLow"); } }
        internal static string SettingsValue_MultifeedSensitivityNone { get { return Get("SettingsValue_MultifeedSensitivityNone"); } }
        internal static string SettingsValue_MultifeedSensitivityNormal { get { return Get("SettingsValue_MultifeedSensitivityNormal"); } }
        internal static string SettingsValue_Never { get { return Get("SettingsValue_Never"); } }
        internal static string SettingsValue_None { get { return Get("SettingsValue_None"); } }
        internal static string SettingsValue_Off { get { return Get("SettingsValue_Off"); } }
        internal static string SettingsValue_On { get { return Get("SettingsValue_On"); } }
        internal static string SettingsValue_OnTrap { get { return Get("SettingsValue_OnTrap"); } }
        internal static string SettingsValue_Portrait { get { return Get("SettingsValue_Portrait"); } }
        internal static string SettingsValue_Rotate_000 { get { return Get("SettingsValue_Rotate_000"); } }
        internal static string SettingsValue_Rotate_090 { get { return Get("SettingsValue_Rotate_090"); } }
        internal static string SettingsValue_Rotate_180 { get { return Get("SettingsValue_Rotate_180"); } }
        internal static string SettingsValue_Rotate_270 { get { return Get("SettingsValue_Rotate_270"); } }
        internal static string SettingsValue_Rotate090 { get { return Get("SettingsValue_Rotate090"); } }
        internal static string SettingsValue_Rotate180 { get { return Get("SettingsValue_Rotate180"); } }
        internal static string SettingsValue_Rotate270 { get { return Get("SettingsValue_Rotate270"); } }
        internal static string SettingsValue_SingleSided { get { return Get("SettingsValue_SingleSided"); } }
        internal static string Tooltip_AdvancedClarityValue { get { return Get("Tooltip_AdvancedClarityValue"); } }
        internal static string Tooltip_OriginalVrsScanSettings { get { return Get("Tooltip_OriginalVrsScanSettings"); } }
    }
}
