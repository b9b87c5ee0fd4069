/*
 * Declares one enumeration of identifiers for image-correction settings, covering page targeting,
 * deskew and cropping, rotation, brightness, contrast, gamma, color detection and background
 * smoothing.
 */
namespace Galtarix.Eclipse.EclipseScanManagement
{
    #region enum

    /// <summary>
    /// Adding or reordering members shifts the number behind every later member, which matters
    /// wherever these values are stored or compared as integers.
    /// </summary>
    public enum CorrectionsSettingsID
    {
        /// <summary>
        /// No member has an explicit value, so each takes the next integer in declaration order:
        /// TargetPage is 0, OutputColor 1, and RelativeRotateAngle, the last of 50, is 49.
        /// </summary>
        TargetPage,
        OutputColor,
        AutoDeskew,
        AutoCrop,
        DeskewEdges,
        DeskewContent,
        EdgeCleanup,
        EdgeFill,
        FillHoles,
        BlankPageDetection,
        BlankPageContentSensitivity,
        BlankPageIgnoreHoles,
        AutoOrient,
        RotateFront,
        RotateBack,
        Rotate090,
        Rotate180,
        Rotate270,
        BrightnessOutput,
        BrightnessBW,
        BrightnessGray,
        BrightnessColor,
        Halftone,
        HalftoneDensity,
        ContrastOutput,
        ContrastBW,
        ContrastGray,
        ContrastColor,
        GammaRaw,
        GammaGray,
        GammaColor,
        AutoBrightness,
        AdvancedClarity,
        AdvancedClarityQuality,
        AnalyzeColor,
        IgnorePictures,
        LineWeight,
        DespeckleSize,
        ColorDetect,
        ColorDetectObject,
        ColorDetectIgnoreBGColor,
        ColorDetectContentSensitivity,
        ColorDetectObjectSensitivity,
        BackgroundSmoothing,
        BackgroundSmoothness,
        SnapToWhite,
        BackgroundSmoothingColor,
        OriginalSettings,
        CropTool,
        RelativeRotateAngle
    }

    #endregion
}
