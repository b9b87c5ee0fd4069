/*
 * Defines numeric identifiers for scan settings, one member per setting, each pinned to an
 * explicit integer. The values run from 0 to 103 with no gaps or repeats. Code that stores, sends
 * or compares settings as plain integers relies on these exact numbers staying put.
 */
namespace Galtarix.Eclipse.EclipseScanManagement
{
    /// <summary>
    /// Every member has an explicit value, so reordering the lines leaves the numbers unchanged. A
    /// new member must take an unused number, such as 104, rather than shift existing ones.
    /// </summary>
    public enum ScanSettingsID
    {
        /// <summary>
        /// OutputColorMode is zero, so default(ScanSettingsID) and any unassigned field of this
        /// type read as OutputColorMode.
        /// </summary>
        OutputColorMode = 0,
        ColorDetect = 1,
        ActiveDPI = 2,
        BlankPageDetection = 3,
        BrightnessOutput = 4,
        ContrastOutput = 5,
        GammaRaw = 6,
        DisplayDriverDialog = 7,
        TargetPage = 8,
        PageScanned = 9,
        CoverOpenAction = 10,
        OutOfPaperAction = 11,
        PaperJamAction = 12,
        /// <summary>
        /// MultiFeedActionE (13) and MultiFeedAction (26) are separate members with different
        /// numbers, so neither matches the other in a comparison or switch.
        /// </summary>
        MultiFeedActionE = 13,
        ECoverOpenAutoResolve = 14,
        EOutOfPaperAutoResolve = 15,
        EPaperJamAutoResolve = 16,
        EMultiFeedAutoResolve = 17,
        ColorDPI = 18,
        NonColorDPI = 19,
        Feeder = 20,
        PaperSize = 21,
        Sides = 22,
        SidesADF = 23,
        PaperOrientation = 24,
        MultiFeedDetect = 25,
        MultiFeedAction = 26,
        MultiFeedSensitivityRange = 27,
        FeederSpeed = 28,
        BWColorDropout = 29,
        GrayColorDropout = 30,
        LongPaper = 31,
        DriverSettings = 32,
        AutoDeskew = 33,
        AutoCrop = 34,
        DeskewEdges = 35,
        DeskewContent = 36,
        MergeSides = 37,
        EdgeCleanup = 38,
        EdgeFill = 39,
        FillHoles = 40,
        BlankPageContentSensitivity = 41,
        BlankPageIgnoreHoles = 42,
        AutoOrientation = 43,
        RotateFront = 44,
        RotateBack = 45,
        Rotate090 = 46,
        Rotate180 = 47,
        Rotate270 = 48,
        BrightnessBW = 49,
        BrightnessGray = 50,
        BrightnessColor = 51,
        Halftone = 52,
        HalftoneDensity = 53,
        ContrastBW = 54,
        ContrastGray = 55,
        ContrastColor = 56,
        GammaGray = 57,
        GammaColor = 58,
        AutoBrightness = 59,
        AdvancedClarity = 60,
        AdvancedClarityQuality = 61,
        AnalyzeColor = 62,
        IgnorePictures = 63,
        LineWeight = 64,
        DespeckleSize = 65,
        ColorDetectObject = 66,
        ColorDetectIgnoreBGColor = 67,
        ColorDetectContentSensitivity = 68,
        ColorDetectObjectSensitivity = 69,
        BackgroundSmoothing = 70,
        BackgroundSmoothness = 71,
        SnapToWhite = 72,
        BackgroundSmoothingColor = 73,
        UseHVRS = 74,
        OriginalSettings = 75,
        RescanFeeder = 76,
        DeleteBlankPage = 77,
        /// <summary>
        /// EOutputColorMode (78) and EColorDetect (79) are likewise distinct from OutputColorMode
        /// (0) and ColorDetect (1).
        /// </summary>
        EOutputColorMode = 78,
        EColorDetect = 79,
        SaveMasterImage = 80,
        MasterImageColorMode = 81,
        PatchCodeReading = 82,
        PatchCodeSearchDirections = 83,
        BarcodeReading = 84,
        BarcodeTypes = 85,
        BarcodeCheckSum = 86,
        BarcodeMaxPerPage = 87,
        BarcodeMinLength = 88,
        ERawImageColorMode = 89,
        BarcodeFormat = 90,
        BarcodeMaxLength = 91,
        DeleteSheetWithPatchCode           = 92,
        DocumentSeparationBarcodeTypeFlags = 93,
        DocumentSeparationEnable           = 94,
        DocumentSeparationMode             = 95,
        DocumentSeparationSheetCount       = 96,
        DocumentSeparationBarcodeWhenValueChanges = 97,
        FilterBarcodeTypeFlags             = 98,
        FolderScan_FolderPath              = 99,
        IndexFieldsBarcodeEnable           = 100,
        IndexFieldsBarcodeTypeFlags        = 101,
        IndexFieldsContainsBarcodes        = 102,
        /// <summary>
        /// This is the highest value. Casting an integer above 103 or below 0 to ScanSettingsID
        /// still succeeds but yields a value with no named member.
        /// </summary>
        PatchCodeType      = 103,
    }
}
